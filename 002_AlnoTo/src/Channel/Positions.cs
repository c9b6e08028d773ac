/*
 * Keeps a static, shared cache of per-axis position data and per-channel axis mappings. It
 * refreshes that cache from the Direct.Channel.Positions layer, converts units for display, and
 * raises events when axis descriptors, channel axis assignments, common offsets or in-position
 * states change. Init, which calls InitVariablesOnly, has to run before the refresh methods,
 * because they index the arrays and lists it builds. RefreshPos reads positions in one of two ways
 * and passes each axis through RefreshPosTransTo, and GetPosValue builds a display value from the
 * cached fields. Events go through AutoRefresh.MainControl.Invoke when that control exists and are
 * called directly otherwise.
 */
using System;
using VELRETORInternal;
using System.Threading;
using AlnoTo.Direct;

namespace AlnoTo.Channel
{
   /// <summary>
   /// All members are static, so one cache and one set of subscribers serve every caller in the
   /// process.
   /// </summary>
   public class Positions
   {
      /// <summary>
      /// The add and remove accessors combine subscribers into the private field _rAxChange. The
      /// Fire method can then test one delegate for null and hand the whole chain to Invoke as a
      /// single Delegate.
      /// </summary>
      public static event EventAxisChangeDelegate EventAxisChange
      {
         add {
            _rAxChange = (EventAxisChangeDelegate)System.Delegate.Combine(_rAxChange, value);
         }
         remove {
            _rAxChange = (EventAxisChangeDelegate)System.Delegate.Remove(_rAxChange, value);
         }
      }
      /// <summary>
      /// With a main control, the handlers run through MainControl.Invoke with chIndex packed into
      /// an object array, so they execute on that control's thread. Without one they run on the
      /// calling thread. Nothing happens when no handler is attached.
      /// </summary>
      public static void EventAxisChangeFire(int chIndex)
      {
         if (_rAxChange != null)
         {
            if (AutoRefresh.MainControl != null)
            {
               AutoRefresh.MainControl.Invoke(_rAxChange, new object[] {chIndex});
            }
            else
            {
               _rAxChange(chIndex);
            }
         }
      }


      /// <summary>
      /// Accessors keep the combined subscriber chain in _rPosAxDesc, which
      /// EventPosAxDescChangeFire reads.
      /// </summary>
      public static event EventPosAxDescDelegate EventPosAxDescChange
      {
         add {
            _rPosAxDesc = (EventPosAxDescDelegate)System.Delegate.Combine(_rPosAxDesc, value);
         }
         remove {
            _rPosAxDesc = (EventPosAxDescDelegate)System.Delegate.Remove(_rPosAxDesc, value);
         }
      }
      /// <summary>
      /// Private because only the refresh methods raise it, and only after an axis descriptor
      /// differs from its previous value. A new empty EventArgs is passed on each call.
      /// </summary>
      private static void EventPosAxDescChangeFire(int AxIndex)
      {
         if (_rPosAxDesc != null)
         {
            EventArgs ea = new EventArgs();
            if (AutoRefresh.MainControl != null)
            {
               AutoRefresh.MainControl.Invoke(_rPosAxDesc, new object[] {AxIndex, ea});
            }
            else
            {
               _rPosAxDesc(AxIndex, ea);
            }
         }
      }


      /// <summary>
      /// Accessors keep the combined subscriber chain in _rComOf, which EventCommonOffsetIsFire
      /// reads.
      /// </summary>
      public static event EventCommonOffsetIsDelegate EventCommonOffsetIs
      {
         add {
            _rComOf = (EventCommonOffsetIsDelegate)System.Delegate.Combine(_rComOf, value);
         }
         remove {
            _rComOf = (EventCommonOffsetIsDelegate)System.Delegate.Remove(_rComOf, value);
         }
      }
      /// <summary>
      /// Raised by RefreshCommonOffset when a channel's common-offset flag flips. It can also be
      /// called from outside because it is public.
      /// </summary>
      public static void EventCommonOffsetIsFire(int chIndex)
      {
         if (_rComOf != null)
         {
            EventArgs ea = new EventArgs();
            if (AutoRefresh.MainControl != null)
            {
               AutoRefresh.MainControl.Invoke(_rComOf, new object[] {chIndex, ea});
            }
            else
            {
               _rComOf(chIndex, ea);
            }
         }
      }


      /// <summary>
      /// Accessors keep the combined subscriber chain in _rAxOutOfPos, which
      /// EventAxisOutofInposIsFire reads.
      /// </summary>
      public static event EventAxisOutofInposIsDelegate EventAxisOutofInposIs
      {
         add {
           _rAxOutOfPos = (EventAxisOutofInposIsDelegate)System.Delegate.Combine(_rAxOutOfPos, value);
         }
         remove {
            _rAxOutOfPos = (EventAxisOutofInposIsDelegate)System.Delegate.Remove(_rAxOutOfPos, value);
         }
      }
      /// <summary>
      /// Raised by RefreshAxisInposGetOutOf when a channel's out-of-position flag flips. Handlers
      /// can read AxisOutofInposName[chIndex] to get the axis that caused it.
      /// </summary>
      public static void EventAxisOutofInposIsFire(int chIndex)
      {
         if (_rAxOutOfPos != null)
         {
            EventArgs ea = new EventArgs();
            if (AutoRefresh.MainControl != null)
            {
               AutoRefresh.MainControl.Invoke(_rAxOutOfPos,
                                                               new object[] {chIndex, ea});
            }
            else
            {
               _rAxOutOfPos(chIndex, ea);
            }
         }
      }


      //Mapping: Channel -> Global Axis
      public static System.Collections.Generic.List<System.Collections.Generic.List<int>> ChannelAxisList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
      //Mapping: Channel -> Global Axis Origin
      public static System.Collections.Generic.List<System.Collections.Generic.List<int>> ChannelAxisOriginList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();

      // Mapping: GlobalAxisNo -> ChannelNo
      public static int[] ChannelToGlobalAxis = new int[Config.NumberOfAxes];
      /// <summary>
      /// Indexed by global axis number and sized to Config.NumberOfAxes by InitVariablesOnly. The
      /// refresh methods overwrite entries with raw data and then RefreshPosTransTo rescales them
      /// in place, so after a refresh the fields hold channel display units.
      /// </summary>
      public static Direct.Channel.Positions.sAxisData[] AxPosAllData = null;
      /// <summary>
      /// Per-channel name of the first axis found out of position, written only when that channel's
      /// flag changes.
      /// </summary>
      public static string[]                              AxisOutofInposName = null;
      /// <summary>
      /// Per-channel last reported out-of-position state. Comparing against it makes the event fire
      /// only on a change.
      /// </summary>
      public static bool[]                                AxisOutofInposIs = null;
      /// <summary>
      /// Per-channel last reported common-offset state, used the same way to fire only on a change.
      /// </summary>
      public static bool[]                                CommonOffsetIs = null;
      /// <summary>
      /// Per-channel rotation and cylinder data, plus plane text in PlaneInfo. Init resets these
      /// for used channels only.
      /// </summary>
      public static sRotInfo[]      BasicRotInfo = null;
      public static sCylindricalInfo[] CylindricalInfo = null;
      public static string[]        PlaneInfo = null;
      /// <summary>
      /// Signatures for the four events. Apart from the axis-change delegate, each one receives an
      /// index and an empty EventArgs.
      /// </summary>
      public delegate void EventAxisChangeDelegate(int        chIndex);
      public delegate void EventPosAxDescDelegate(int AxIndex, EventArgs e);
      public delegate void EventCommonOffsetIsDelegate(int chIndex, EventArgs e);
      public delegate void EventAxisOutofInposIsDelegate(int chIndex, EventArgs e);

      /// <summary>
      /// Backing chains for the events. Each stays null while nobody is subscribed, and the Fire
      /// methods check for that null first.
      /// </summary>
      private static EventAxisChangeDelegate        _rAxChange;
      private static EventPosAxDescDelegate        _rPosAxDesc;
      private static EventCommonOffsetIsDelegate    _rComOf;
      private static EventAxisOutofInposIsDelegate _rAxOutOfPos;
      /// <summary>
      /// Init sets the angle to 0.0 and every axis field to -2 for each used channel.
      /// </summary>
      public struct sRotInfo
      {
         public Double RotAng;          //Angle of rotation of basic coord. system
         public int    Ax1, Ax2;        //Physical axes of rot. coord. system
         public int AxLog1, AxLog2;     //Logical axes
      }
      public struct sCylindricalInfo
      {
         public Double  CylSize;
         public int     Ax1, Ax2;   //Physical axes of cyl. system    (minor,major)
         public int     AxLog1, AxLog2;     //Logical axes
      }
      //Locally used:
      private static       bool[] AxStateChanged = new bool[32];
      /// <summary>
      /// List of used global axis numbers for the batched read. It is built on the first
      /// RefreshPosMulti call and reused on later calls.
      /// </summary>
      private static       int[]           multiAxIdx = null;

      /// <summary>
      /// Thirty-two entries of -1, passed as the first argument of the batched position read.
      /// </summary>
      private static int[] ChIdx = new int[]
                                   {
                                      -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,
                                      -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1
                                   };
      private static double  dSave = 0.0;

      /// <summary>
      /// Receives the work offsets from WorkOffsets.Get_All. RefreshCommonOffset reads it by global
      /// axis number. memRotVal and memOffsComment receive the other outputs of that call.
      /// </summary>
      private static double[] memOffsetVal = new double[Config.NumberOfAxes];
      private static double[] memRotVal = new double[3];
      private static string memOffsComment = "";
      /// <summary>
      /// Picks the read path by interface type. A local INtime interface reads each axis directly
      /// through a pointer, and any other interface fetches all used axes in one batched call.
      /// </summary>
      public static void RefreshPos()
      {
         if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
         {
            RefreshPosSingle();      //Most simple
         }
         else
         {
            RefreshPosMulti();       //Common
         }
      }
      /// <summary>
      /// Unsafe because the INtimeLocal path dereferences the pointer returned by GetPtrChAllPos,
      /// which copies the whole struct into the cache. Axes not marked used are skipped and keep
      /// their previous contents.
      /// </summary>
      public static unsafe void RefreshPosSingle()
      {
         Direct.Channel.Positions.sAxisData AxisData = new Direct.Channel.Positions.sAxisData();
         for (int i = 0; i < Config.NumberOfAxes; i++)
         {
            if (Parameters.Params.ArrayAxisUsed[i])
            {
               // The descriptor is saved before the entry is overwritten, so the comparison below
               // sees old against new.
               Direct.Channel.Positions.sAxisDesc OldAxSt = AxPosAllData[i].AxPosSt;
               if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
               {
                  // Each entry is rescaled right after it is read. RefreshPosTransTo works in
                  // place, so it has to run exactly once per fresh read, or the values would be
                  // scaled twice.
                  AxPosAllData[i] = *Measure.AxesInternal.GetPtrChAllPos(i);
                  RefreshPosTransTo(i);
               }
               else
               {
                  //Standard access when no INtime acceleration is used.
                  int Err = Direct.Channel.Positions.GetAxisPosition(-1, i, ref AxisData);      //-1: call from Management
                  // A return of 1 means success. Any other code puts NaN in the actual positions
                  // and the code itself in the DistToGo fields, and skips scaling. AxPosSt is left
                  // unchanged on failure, so no descriptor event fires.
                  if (Err == 1)
                  {
                     AxPosAllData[i] = AxisData;
                     RefreshPosTransTo(i);
                  }
                  else
                  {
                     AxPosAllData[i].WorkPiece_ActPos  = Double.NaN;
                     AxPosAllData[i].WorkPiece_DistToGo = Err;
                     AxPosAllData[i].Iptr_ActPos       = Double.NaN;
                     AxPosAllData[i].Iptr_DistToGo      = Err;
                     AxPosAllData[i].AbsPos_ActPos     = Double.NaN;
                     AxPosAllData[i].AbsPos_DistToGo    = Err;
                     AxPosAllData[i].Machine_ActPos     = Double.NaN;
                  }
               }
               // A descriptor event fires only when the state differs from the snapshot taken
               // before this read.
               if (OldAxSt != AxPosAllData[i].AxPosSt)
               {
                  EventPosAxDescChangeFire(i);
               }
            }
         }     //Axis Loop end
      }

      /// <summary>
      /// One batched call fills AxPosAllData and the AxStateChanged flags for the axes in
      /// multiAxIdx. The loop afterwards scales the entries and reports changes, or marks every
      /// position invalid when the call returns null.
      /// </summary>
      public static void RefreshPosMulti()
      {
         int j = 0;      //Index
         int[]   err;     

         // Built in two passes, first a count and then a fill. For example, used flags
         // {true,false,true} give multiAxIdx = {0,2}.
         if (multiAxIdx == null)
         {
            //Only once, usually
            int Count = 0;
            for (int i = 0; i < Config.NumberOfAxes; i++)
            {
               if (Parameters.Params.ArrayAxisUsed[i]) Count++;
            }
            multiAxIdx = new int[Count];
            for (int i = 0; i < Config.NumberOfAxes; i++)
            {
               if (Parameters.Params.ArrayAxisUsed[i])
               {
                  multiAxIdx[j++] = i;
               }
            }
         }
         //When non local
         err = Direct.Channel.PositionsSerialize.GetAxisPosition(ChIdx,
                                                                        multiAxIdx,
                                                                        ref AxPosAllData,
                                                                        ref AxStateChanged);
         // The loop covers every entry of AxPosAllData, not only the indices in multiAxIdx, so
         // RefreshPosTransTo also runs on unused axes.
         for (int i = 0; i < AxPosAllData.Length; i++)
         {
            if (err != null)
            {
               RefreshPosTransTo(i);
               // The batched read sets these flags, and they are cleared here after the event
               // fires, so each reported change fires once.
               if (AxStateChanged[i])
               {
                  AxStateChanged[i] = false;
                  EventPosAxDescChangeFire(i);
               }
            }
            else
            {
               // On a null result only the four ActPos fields become NaN. The DistToGo, EndPos and
               // descriptor fields keep their previous values.
               AxPosAllData[i].WorkPiece_ActPos  = Double.NaN;
               AxPosAllData[i].Iptr_ActPos       = Double.NaN;
               AxPosAllData[i].AbsPos_ActPos     = Double.NaN;
               AxPosAllData[i].Machine_ActPos     = Double.NaN;
            }
         }     //Axis Loop end
      }

      /// <summary>
      /// Converts one freshly read entry into channel display units. Scale is 2 for diameter axes
      /// and is then adjusted by 25.4 when channel and axis units differ. For example, a diameter
      /// axis in mm on an inch channel gets Scale = 2 × 25.4 = 50.8. Fields flagged as degrees are
      /// wrapped by CircVal instead of scaled. All changes are made in place in AxPosAllData.
      /// </summary>
      private static void RefreshPosTransTo(int i)
      {
         // This local shadows the static ChIdx array. A result of -1 means no channel owns the
         // axis, and then the inch adjustment is skipped.
         int    ChIdx     = GetChannelFromGlobalAxis(i);   
         double Scale     = 1;
         bool   IsDiam    = AxPosAllData[i].AxPosSt.IsDiam;
         bool   IsInch    = AxPosAllData[i].AxPosSt.IsInch;
         bool   MachIsDeg = AxPosAllData[i].AxPosSt.MachIsDeg;
         bool   ProgIsDeg = AxPosAllData[i].AxPosSt.ProgIsDeg;
         bool   WorkpIsDeg = AxPosAllData[i].AxPosSt.WorkpIsDeg;
         if (IsDiam == true)
         {
            Scale = 2.0;               //Diam, wegen radiusbezogenen Werten
         }
         if (ChIdx > -1)
         {
            // The two tests exclude each other, so Scale changes by 25.4 at most once. When
            // channel and axis units agree, Scale keeps its diameter value.
            if (Parameters.Params.Channel[ChIdx].Inch && !IsInch)
            {
               Scale *= 25.4;         //Kanal in Zoll, Achsen in mm
            }
            if (!Parameters.Params.Channel[ChIdx].Inch && IsInch)
            {
               Scale /= 25.4;         //Kanal in mm, Achsen in Zoll
            }
         }
         // Get the Value for linear and rotary axis
         double HuAchsValue = Measure.Axes.AxData[i].CircVal;
         //--------------------
         //Berechnen der Kanalspezifischen Anzeigegroessen
         if (!Measure.Axes.AxData[i].Rotary)
         {
            //Linear axis
            if (Scale != 1.0)
            {
               // On a linear axis every block, including the degree wrapping, sits inside Scale !=
               // 1.0. With Scale equal to 1 no field changes at all.
               if (!WorkpIsDeg)
               {
                  AxPosAllData[i].WorkPiece_ActPos      *= Scale;
                  AxPosAllData[i].WorkPiece_DistToGo    *= Scale;
                  AxPosAllData[i].WorkPiece_EndPos      *= Scale;
                  AxPosAllData[i].WorkPiece_ToolRadCorr *= Scale;
               }
               else
               {
                  // For Axes which will be shown in ° and not in [user] 
                  // the current [user] position will be recalculated for the interpolated position of the whole circle
                  // to avoid double circulation of counter
                  if (HuAchsValue > 0) //  exclude if value = 0
                  {
                     // C# % keeps the sign of the dividend. With CircVal 360, 370 becomes 10 and
                     // -30 stays -30, because this branch does not shift negatives.
                     AxPosAllData[i].WorkPiece_ActPos = (AxPosAllData[i].WorkPiece_ActPos % HuAchsValue);
                     AxPosAllData[i].WorkPiece_EndPos = (AxPosAllData[i].WorkPiece_EndPos % HuAchsValue);
                  }
               }
               if (!ProgIsDeg)
               {
                  AxPosAllData[i].Iptr_ActPos      *= Scale;
                  AxPosAllData[i].Iptr_DistToGo    *= Scale;
                  AxPosAllData[i].Iptr_EndPos      *= Scale;
                  AxPosAllData[i].Iptr_ToolRadCorr *= Scale;
               }
               else
               {
                  // For Axes which will be shown in ° and not in [user] 
                  // the current [user] position will be recalculated for the interpolated position of the whole circle
                  // to avoid double circulation of counter
                  if (HuAchsValue > 0) //  exclude if value = 0
                  {
                     AxPosAllData[i].Iptr_ActPos = (AxPosAllData[i].Iptr_ActPos % HuAchsValue);
                     AxPosAllData[i].Iptr_EndPos = (AxPosAllData[i].Iptr_EndPos % HuAchsValue);
                  }
               }
               if (!MachIsDeg)
               {
                  AxPosAllData[i].Machine_ActPos   *= Scale;
                  AxPosAllData[i].Machine_DistToGo *= Scale;
                  AxPosAllData[i].Machine_EndPos   *= Scale;
                  AxPosAllData[i].AbsPos_ActPos        *= Scale;
                  AxPosAllData[i].AbsPos_DistToGo      *= Scale;
                  AxPosAllData[i].AbsPos_EndPos        *= Scale;
               }
               else
               {
                  // For Axes which will be shown in ° and not in [user] 
                  // the current [user] position will be recalculated for the scaled position of the whole circle
                  // to avoid double circulation of counter
                  if (HuAchsValue > 0) //  exclude if value = 0
                  {
                     AxPosAllData[i].Machine_ActPos  = (AxPosAllData[i].Machine_ActPos % HuAchsValue);
                     AxPosAllData[i].Machine_EndPos  = (AxPosAllData[i].Machine_EndPos % HuAchsValue);
                     AxPosAllData[i].AbsPos_ActPos       = (AxPosAllData[i].AbsPos_ActPos % HuAchsValue);
                     AxPosAllData[i].AbsPos_EndPos       = (AxPosAllData[i].AbsPos_EndPos % HuAchsValue);
                  }
               }
               // These correction and limit fields are scaled whatever the degree flags say.
               AxPosAllData[i].ActLengthCorr *= Scale;
               AxPosAllData[i].DynLengthCorr *= Scale;
               AxPosAllData[i].Meas_ComPos   *= Scale;
               AxPosAllData[i].LimitPos      *= Scale;
               AxPosAllData[i].LimitNeg      *= Scale;
               AxPosAllData[i].NullShift     *= Scale;
               AxPosAllData[i].NullSet       *= Scale;
               AxPosAllData[i].NullHndl      *= Scale;
            }
         }
         else
         {    //Rotary axis:
            // On a rotary axis nothing is changed when CircVal is 0 or less, including the Scale
            // multiplication.
            if (HuAchsValue > 0) //  exclude if value = 0
            {
               // The polar state affects only whether negative AbsPos values are shifted into
               // range further down.
               bool isPolar = AxPosAllData[i].AxPosSt.State == Direct.Channel.Positions.eAxSt.Polar;
               // For rotary axis which will be shown in user unit and in ° the values 
               // will be recalculated for the scaled position of the whole circle to avoid double circulation of counter
               if (WorkpIsDeg)
               {
                  AxPosAllData[i].WorkPiece_ActPos = (AxPosAllData[i].WorkPiece_ActPos %
                                                      HuAchsValue);
                  AxPosAllData[i].WorkPiece_EndPos = (AxPosAllData[i].WorkPiece_EndPos %
                                                      HuAchsValue);
                  // Negative remainders are shifted into [0, CircVal). For example, -30 % 360 =
                  // -30, and adding 360 gives 330.
                  if (AxPosAllData[i].WorkPiece_ActPos < 0)
                  {
                     AxPosAllData[i].WorkPiece_ActPos += HuAchsValue;
                  }
                  if (AxPosAllData[i].WorkPiece_EndPos < 0)
                  {
                     AxPosAllData[i].WorkPiece_EndPos += HuAchsValue;
                  }
               }
               else
               {
                  if (Scale != 1.0)
                  {
                     AxPosAllData[i].WorkPiece_ActPos      *= Scale;
                     AxPosAllData[i].WorkPiece_DistToGo    *= Scale;
                     AxPosAllData[i].WorkPiece_EndPos      *= Scale;
                     AxPosAllData[i].WorkPiece_ToolRadCorr *= Scale;
                  }
               }
               if (ProgIsDeg)
               {
                  AxPosAllData[i].Iptr_ActPos = (AxPosAllData[i].Iptr_ActPos %
                                                 HuAchsValue);
                  AxPosAllData[i].Iptr_EndPos = (AxPosAllData[i].Iptr_EndPos %
                                                 HuAchsValue);
                  if (AxPosAllData[i].Iptr_ActPos < 0)
                  {
                     AxPosAllData[i].Iptr_ActPos += HuAchsValue;
                  }
                  if (AxPosAllData[i].Iptr_EndPos < 0)
                  {
                     AxPosAllData[i].Iptr_EndPos += HuAchsValue;
                  }
               }
               else
               {
                  if (Scale != 1.0)
                  {
                     AxPosAllData[i].Iptr_ActPos      *= Scale;
                     AxPosAllData[i].Iptr_DistToGo    *= Scale;
                     AxPosAllData[i].Iptr_EndPos      *= Scale;
                     AxPosAllData[i].Iptr_ToolRadCorr *= Scale;
                  }
               }
               if (MachIsDeg)
               {
                  AxPosAllData[i].Machine_ActPos = (AxPosAllData[i].Machine_ActPos %
                                                    HuAchsValue);
                  AxPosAllData[i].Machine_EndPos = (AxPosAllData[i].Machine_EndPos %
                                                    HuAchsValue);
                  if (AxPosAllData[i].Machine_ActPos < 0)
                  {
                     AxPosAllData[i].Machine_ActPos += HuAchsValue;
                  }
                  if (AxPosAllData[i].Machine_EndPos < 0)
                  {
                     AxPosAllData[i].Machine_EndPos += HuAchsValue;
                  }
                  AxPosAllData[i].AbsPos_ActPos = (AxPosAllData[i].AbsPos_ActPos % 
                                                       HuAchsValue);
                  AxPosAllData[i].AbsPos_EndPos = (AxPosAllData[i].AbsPos_EndPos % 
                                                       HuAchsValue);
                  // AbsPos values are shifted into the positive range only for polar axes, so
                  // other rotary axes keep negative remainders such as -30.
                  if (isPolar && AxPosAllData[i].AbsPos_ActPos < 0)
                  {
                     AxPosAllData[i].AbsPos_ActPos += HuAchsValue;
                  }
                  if (isPolar && AxPosAllData[i].AbsPos_EndPos < 0)
                  {
                     AxPosAllData[i].AbsPos_EndPos += HuAchsValue;
                  }
               }
               else
               {
                  if (Scale != 1.0)
                  {
                     AxPosAllData[i].Machine_ActPos   *= Scale;
                     AxPosAllData[i].Machine_DistToGo *= Scale;
                     AxPosAllData[i].Machine_EndPos   *= Scale;
                     AxPosAllData[i].AbsPos_ActPos        *= Scale;
                     AxPosAllData[i].AbsPos_DistToGo      *= Scale;
                     AxPosAllData[i].AbsPos_EndPos        *= Scale;
                  }
               }
            }    //HuAchsValue > 0
         }    //if (!Measure.Axes.AxData[i].Rotary)
      }

      /// <summary>
      /// Returns -1 if either index is negative or out of range. The stored entry can itself be -1
      /// when GetAxisProp reported the axis as not in use.
      /// </summary>
      public static int CalGlobalAxisIndex(int LocalAxisNumber, int channelIndex)
      {
         int index = -1;
         if (LocalAxisNumber > -1 && channelIndex > -1 && ChannelAxisList.Count > channelIndex && ChannelAxisList[channelIndex].Count > LocalAxisNumber)
         {
            index = ChannelAxisList[channelIndex][LocalAxisNumber];
         }
         return index;
      }
      /// <summary>
      /// Same lookup as CalGlobalAxisIndex, but it reads the origin numbers recorded by Init and
      /// RefreshAxisChange.
      /// </summary>
      public static int CalGlobalAxisOriginIndex(int LocalAxisNumber, int channelIndex)
      {
         int index = -1;
         if (LocalAxisNumber > -1 && channelIndex > -1 && ChannelAxisOriginList.Count > channelIndex && ChannelAxisOriginList[channelIndex].Count > LocalAxisNumber)
         {
            index = ChannelAxisOriginList[channelIndex][LocalAxisNumber];
         }
         return index;
      }
      /// <summary>
      /// Reverse lookup through IndexOf. It gives -1 when the global axis is not in the channel and
      /// the first position when the number appears more than once.
      /// </summary>
      public static int CalLocalAxisIndexFromGlobal(int globalAxisNumber, int channelIndex)
      {
         int index = -1;
         if (globalAxisNumber > -1 && channelIndex > -1 && ChannelAxisList.Count > channelIndex)
         {
            index = ChannelAxisList[channelIndex].IndexOf(globalAxisNumber);
         }
         return index;
      }
      /// <summary>
      /// Reverse lookup on origin numbers, with the same -1 and first-match behaviour.
      /// </summary>
      public static int CalcLocalAxisIndexFromGlobalOrigin(int origAxisNumber, int channelIndex)
      {
         int index = -1;
         if (origAxisNumber > -1 && channelIndex > -1 && ChannelAxisOriginList.Count > channelIndex)
         {
            index = ChannelAxisOriginList[channelIndex].IndexOf(origAxisNumber);
         }
         return index;
      }
      /// <summary>
      /// Returns the channel that owns a global axis, despite the field name. It gives -1 for
      /// out-of-range numbers and for axes no channel claimed.
      /// </summary>
      public static int GetChannelFromGlobalAxis(int globalAxisNumber)
      {
         int index = -1;
         if (globalAxisNumber > -1 && globalAxisNumber < Config.NumberOfAxes)
         {
            index = ChannelToGlobalAxis[globalAxisNumber];
         }
         return index;
      }
      /// <summary>
      /// Linear values only. On an inch channel whose modal group 6 value is 21 or 71 the position
      /// is multiplied by 25.4, and on a mm channel with 20 or 70 it is divided. For example, 1.0
      /// on an inch channel with 21 gives 25.4. Rotary positions pass through unchanged.
      /// </summary>
      public static double InchDetCalculatorIn(double Position, int ChannelIndex, bool Linear)
      {
         if (Linear)
         {
            if (Parameters.Params.Channel[ChannelIndex].Inch)
            {
               if (ModalInfo.Ggroup[ChannelIndex, 6] == 21 ||
                  ModalInfo.Ggroup[ChannelIndex, 6] == 71) Position = Position * 25.4;
            }
            if (!Parameters.Params.Channel[ChannelIndex].Inch)
            {
               if (ModalInfo.Ggroup[ChannelIndex, 6] == 20 ||
                  ModalInfo.Ggroup[ChannelIndex, 6] == 70) Position = Position / 25.4;
            }
         }
         return Position;
      }
      /// <summary>
      /// The exact inverse of InchDetCalculatorIn for the same channel and modal state, apart from
      /// floating-point rounding. For example, 25.4 on an inch channel with 21 gives back 1.0.
      /// </summary>
      public static double InchDetCalculatorOut(double Position, int ChannelIndex, bool Linear)
      {
         if (Linear)
         {
            if (Parameters.Params.Channel[ChannelIndex].Inch)
            {
               if (ModalInfo.Ggroup[ChannelIndex, 6] == 21 ||
                  ModalInfo.Ggroup[ChannelIndex, 6] == 71) Position = Position / 25.4;
            }
            if (!Parameters.Params.Channel[ChannelIndex].Inch)
            {
               if (ModalInfo.Ggroup[ChannelIndex, 6] == 20 ||
                  ModalInfo.Ggroup[ChannelIndex, 6] == 70) Position = Position * 25.4;
            }
         }
         return Position;
      }

      /// <summary>
      /// Allocates each array only if it is null, so repeated calls keep existing contents. The
      /// axis array is sized by NumberOfAxes and the rest by NumberOfChannels.
      /// </summary>
      public static void InitVariablesOnly()
      {
         if (AxPosAllData == null)
         {
            AxPosAllData = new Direct.Channel.Positions.sAxisData[Config.NumberOfAxes];
         }
         if (CommonOffsetIs == null)
         {
            CommonOffsetIs = new bool[Config.NumberOfChannels];
         }
         if (AxisOutofInposIs == null)
         {
            AxisOutofInposIs = new bool[Config.NumberOfChannels];
         }
         if (AxisOutofInposName == null)
         {
            AxisOutofInposName = new string[Config.NumberOfChannels];
         }
         if (BasicRotInfo == null)
         {
            BasicRotInfo = new sRotInfo[Config.NumberOfChannels];
         }
         if (CylindricalInfo == null)
         {
            CylindricalInfo = new sCylindricalInfo[Config.NumberOfChannels];
         }
         if (PlaneInfo == null)
         {
            PlaneInfo = new string[Config.NumberOfChannels];
         }
      }
      /// <summary>
      /// Rebuilds the channel-to-axis mappings from the Direct layer. One inner list is added per
      /// configured channel, empty for unused channels, so list index always equals channel index.
      /// The per-channel rotation, cylinder and plane data are also reset.
      /// </summary>
      public static void Init()
      {
         InitVariablesOnly();

         //---------------------------------------
         if (ChannelAxisList.Count > 0)
         {
            ChannelAxisList.Clear();
         }
         // A non-null origin list is replaced with a new one rather than cleared.
         if (ChannelAxisOriginList != null)
         {
            ChannelAxisOriginList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
         }
         else
         {
            ChannelAxisOriginList.Clear();
         }
         // Every global axis first becomes unowned, so only axes reported below are assigned to a
         // channel.
         for (int i = 0; i < ChannelToGlobalAxis.Length; i++)
         {
            ChannelToGlobalAxis[i] = -1;
         }
         for (int ch = 0; ch < Config.NumberOfChannels; ch++)  //List of ChIdx - axes 0 ... to axes <n>
         {
            System.Collections.Generic.List<int> innerList = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> innerOrigList = new System.Collections.Generic.List<int>();
            if (Parameters.Params.ArrayChannelsUsed[ch])
            {
               // GetAxisNumber gives the count of channel axes. GetAxisProp then fills the global
               // number and the origin number for each local index j.
               int noChAxis = Direct.Channel.Positions.GetAxisNumber(ch);
               for (int j = 0; j < noChAxis; j++)
               {
                  int GlAxNumVaal  = -1;
                  int GlAxOrigVaal = -1;
                  // Globalaxisnumber is stored with level 0, channel specificaxis number with level 1:
                  bool iret = Direct.Channel.Positions.GetAxisProp(ch, j, ref GlAxNumVaal, ref GlAxOrigVaal);
                  // If ChannelToGlobalAxis[x] = -1 then axis is not currently in use for the channel
                  innerList.Add(GlAxNumVaal);
                  // Entries of -1 are still added, so a local index keeps its position in the
                  // list.
                  innerOrigList.Add(GlAxOrigVaal);
                  if (GlAxNumVaal > -1)
                  {
                     // If two channels report the same global axis, the later channel in the loop
                     // owns it.
                     ChannelToGlobalAxis[GlAxNumVaal] = ch;
                  }
               }
               // Rotation and cylinder axes are set to -2 and the plane text is emptied for used
               // channels only. Unused channels keep their earlier values.
               BasicRotInfo[ch].RotAng = 0.0;
               BasicRotInfo[ch].Ax1 = -2;
               BasicRotInfo[ch].Ax2 = -2;
               BasicRotInfo[ch].AxLog1 = -2;
               BasicRotInfo[ch].AxLog2 = -2;
               CylindricalInfo[ch].CylSize = 0.0;
               CylindricalInfo[ch].Ax1 = -2;
               CylindricalInfo[ch].Ax2 = -2;
               CylindricalInfo[ch].AxLog1 = -2;
               CylindricalInfo[ch].AxLog2 = -2;
               PlaneInfo[ch] = "";
            }     //Channel used
            // Adding for every channel, used or not, is what keeps ChannelAxisList[ch] valid for
            // the later loops.
            ChannelAxisList.Add(innerList);
            ChannelAxisOriginList.Add(innerOrigList);
         }
      }
      /// <summary>
      /// Builds the display value for one axis. Remaind returns the interpolator's remaining
      /// distance. Otherwise the end or actual position is used, with the zero point and length
      /// correction added unless NullPoint or LengthKorr is true, and the tool radius correction
      /// subtracted when RadiusKorrZero is true. Polar mode, diameter doubling, circular modulo and
      /// inch conversion follow in that order.
      /// </summary>
      public static double GetPosValue(int ChannelIndex, int GlobalAxisIndex, bool Remaind, bool Endpos, bool NullPoint, bool LengthKorr, 
                                       bool RadiusKorrZero, bool Polar)
      {
         bool   lock_pos = (State.ChMemState[ChannelIndex].TEST == 1) || (State.ChMemState[ChannelIndex].MLOCK == 1) 
                                       || Measure.Axes.AxData[GlobalAxisIndex].Lock;
         double outPos = 0;
         if (Remaind)
         {
            outPos = AxPosAllData[GlobalAxisIndex].Iptr_DistToGo;
         }
         else
         {
            //GlobalAxisIndex is Physical Axis index and must be converted to logical axis index !!
            //  Endpos or actual position
            if (Endpos)
            {
               outPos = AxPosAllData[GlobalAxisIndex].Iptr_EndPos;            //Programmierter Endpunkt im IPO-Takt
            }
            else
            {
               outPos = AxPosAllData[GlobalAxisIndex].Iptr_ActPos;            //Aktuelle Position des Iptr im IPO-Takt
            }
            // Nullpunkt:
            if (!NullPoint)
            {
               outPos = outPos + AxPosAllData[GlobalAxisIndex].NullPoint;
            }
            // Laengen-Korr
            if (!LengthKorr)
            {
               outPos = outPos + AxPosAllData[GlobalAxisIndex].DynLengthCorr;
            }
            // Radius- Korr fuer den zusaetzlichen Verfahrauftrag des Iptr
            if (RadiusKorrZero)
            {
               outPos = outPos - AxPosAllData[GlobalAxisIndex].WorkPiece_ToolRadCorr;
            }
         }    //RemaindOrActual
         //Polar:
         if (Polar)
         {
            int x = -1;
            int y = -1;
            // The polar axes are looked up only when modal group 21 holds 112. Otherwise x and y
            // stay -1 and the polar block is skipped, since GlobalAxisIndex is a valid array
            // index.
            if (ModalInfo.Ggroup[ChannelIndex, 21] == 112)
            {
               // When the lookup fails, the local numbers become -1, and CalGlobalAxisIndex then
               // returns -1 for both.
               if (Direct.Channel.Positions.GetPolarAxisIndex(ChannelIndex, ref x, ref y) != 1)
               {
                  x = -1;
                  y = -1;
               }
               x = CalGlobalAxisIndex(x, ChannelIndex);
               y = CalGlobalAxisIndex(y, ChannelIndex);
            }
            if (y == GlobalAxisIndex || x == GlobalAxisIndex)
            {
               double dX0   = 0;
               double dY0    = 0;
               // x is read as a radius and y as an angle in degrees. The requested axis gets its
               // Cartesian component. For example, radius 10 at 30° gives X = 8.66 and Y = 5.
               double valueXin    = AxPosAllData[x].Iptr_EndPos;          //Programmierter Endpunkt im IPO-Takt
               double valueYin    = AxPosAllData[y].Iptr_EndPos;
               if ((!Endpos) && (!Remaind))
               {
                  valueXin = AxPosAllData[x].Iptr_ActPos;                   //Aktuelle Position des Iptr im IPO-Takt
                  valueYin = AxPosAllData[y].Iptr_ActPos;
               }
               if (!NullPoint)      // Nullpunkt:
               {
                  valueXin = valueXin + AxPosAllData[x].NullPoint;
                  valueYin = valueYin + AxPosAllData[y].NullPoint;
               }
               if (!LengthKorr)     // Laengen-Korr
               {
                  valueXin = valueXin + AxPosAllData[x].DynLengthCorr;
                  valueYin = valueYin + AxPosAllData[y].DynLengthCorr;
               }
               // The remaining distance is the Cartesian end point, taken from EndPos because
               // Remaind skips the ActPos branch, minus the Cartesian actual point. For example,
               // actual (10, 0°) and end (10, 90°) give X remaining -10 and Y remaining +10.
               if (Remaind)         //Restweg bei Polarkoordinaten: 
               {
                  //Rueckrechnung des Restweges auf X1,Y0:
                  double pXin1;
                  double pYin1;
                  pXin1 = AxPosAllData[x].Iptr_ActPos;        // Alte Werte sind die aktuellen Positionen ohne Restweg
                  pYin1 = AxPosAllData[y].Iptr_ActPos;
                  if (!NullPoint)
                  {
                     pXin1 = pXin1 + AxPosAllData[x].NullPoint;
                     pYin1 = pYin1 + AxPosAllData[y].NullPoint;
                  }
                  if (!LengthKorr)
                  {
                     pXin1 = pXin1 + AxPosAllData[x].DynLengthCorr;
                     pYin1 = pYin1 + AxPosAllData[y].DynLengthCorr;
                  }
                  double Phi0 = pYin1 * Math.PI / 180;
                  pYin1       = pXin1 * Math.Sin(Phi0);
                  double pXin0 = pXin1 * Math.Cos(Phi0);
                  if (x == GlobalAxisIndex)
                  {
                     dX0 = pXin0;
                  }
                  else
                  {
                     dY0 = pYin1;
                  }
               }
               // Polare Koordinaten berechnen
               double Phi1 = valueYin * Math.PI / 180;       //Grad nach rad
               valueYin   = valueXin * Math.Sin(Phi1);       //X * SIN(phi1)
               valueXin    = valueXin * Math.Cos(Phi1);      //X * COS(phi1)
               if (x == GlobalAxisIndex)
               {
                  outPos = valueXin - dX0;
               }
               else
               {
                  outPos = valueYin - dY0;
               }
               // The radius correction is applied only to positions, not to the remaining
               // distance.
               if (!Remaind)
               {
                  // Radius- Korr fuer den zusaetzlichen Verfahrauftrag des Iptr
                  if (RadiusKorrZero)
                  {
                     outPos = outPos - AxPosAllData[GlobalAxisIndex].WorkPiece_ToolRadCorr;
                  }
               }
            }
         }    //if ( Polar)
         //Extra generated for test task:
         //********************************
         if (GlobalAxisIndex == 0 && Endpos)
         {
            if (dSave != outPos)
            {
               dSave = outPos;
            }
         }
         //********************************
         if (Measure.Axes.AxData[GlobalAxisIndex].Diam)
         {                           // Radiusbezogene Werte!!!!
            outPos = outPos * 2;     // Diameter ansteuern
         }
         // Rest der gerundeten ganzen Zahl bestimmen ansoweit vorhanden:
         double dCircVal = Measure.Axes.AxData[GlobalAxisIndex].CircVal;
         // The remaining distance is never wrapped. With CircVal 360, 725 becomes 5, and a
         // negative value stays negative because % keeps the sign.
         if (dCircVal > 0 && ! Remaind)
         {
               outPos = outPos % dCircVal;
         }         
         bool bRot       = true;
         bRot            =  Measure.Axes.AxData[GlobalAxisIndex].Rotary;
         // Rotary axes are passed as non-linear, so only linear results are converted between inch
         // and mm.
         outPos = Positions.InchDetCalculatorIn(outPos, ChannelIndex, !bRot);
         return outPos;
      }

      /// <summary>
      /// Polls every used channel for an axis reassignment. For each changed channel it releases
      /// that channel's old global axes, rebuilds its lists the same way Init does, and fires
      /// EventAxisChange. Init has to have run first so that an entry exists at index i.
      /// </summary>
      public static void RefreshAxisChange()
      {
         bool AxisConfigState;
         for (int i=0; i<Config.NumberOfChannels; i++)
         {
            if (Parameters.Params.ArrayChannelsUsed[i])
            {
               AxisConfigState = Direct.Channel.Positions.GetAxisChange(i);
               if (AxisConfigState)
               {          //Change occurred (not only once!)
                  System.Collections.Generic.List<int> innerList = new System.Collections.Generic.List<int>();
                  System.Collections.Generic.List<int> innerOrigList = new System.Collections.Generic.List<int>();
                  // Axes this channel owned are released first, so axes moved to another channel
                  // do not keep pointing here.
                  for (int k = 0; k < ChannelToGlobalAxis.Length; k++)
                  {
                     if (ChannelToGlobalAxis[k] == i) ChannelToGlobalAxis[k] = -1;
                  }
                  int noChAxis = Direct.Channel.Positions.GetAxisNumber(i);
                  for (int j = 0; j < noChAxis; j++)
                  {
                     int GlAxNumVaal = -1;
                     int GlAxOrigVaal = -1;
                     //Globalaxisnumber is stored with level 0, channelspecificaxisnumber with level 1:
                     bool iret = Direct.Channel.Positions.GetAxisProp(i, j, ref GlAxNumVaal, ref GlAxOrigVaal);
                     //If ChannelToGlobalAxis[x] = -1 then axis is not currently in use for the channelt
                     innerList.Add(GlAxNumVaal);
                     innerOrigList.Add(GlAxOrigVaal);
                     if (GlAxNumVaal > -1)
                     {
                        ChannelToGlobalAxis[GlAxNumVaal] = i;
                     }
                  }
                  // The insert followed by RemoveAt(i + 1) replaces the entry at i. The result is
                  // the same as the direct assignment used for the origin list.
                  ChannelAxisList.Insert(i, innerList);
                  ChannelAxisList.RemoveAt(i + 1);
                  ChannelAxisOriginList[i] = innerOrigList;
                  EventAxisChangeFire(i);
               }
            }     //Channel used
         }     //for channel
      }


      /// <summary>
      /// For each used channel it reads all work offsets and marks the channel true when any
      /// assigned axis has a non-zero offset. The event fires only when the flag changes. The
      /// return value is the flag of the last used channel, or false when no channel is used.
      /// </summary>
      public static bool RefreshCommonOffset()
      {
         //Check only once per call for active channels only:
         int AxIdx = -1;
         bool CommonOffsetVal=false;
         for (int i = 0; i < Config.NumberOfChannels; i++)
         {
            if (Parameters.Params.ArrayChannelsUsed[i])
            {
               CommonOffsetVal = false;
               //One offset... for all axes in one step:
               int iRet = Direct.Channel.WorkOffsets.Get_All(-1, i, ref memOffsetVal, ref memRotVal, ref memOffsComment);
               // memOffsetVal is indexed by global axis number here, so unassigned local slots,
               // which map to -1, are skipped.
               for (int j = 0; j < ChannelAxisList[i].Count; j++)
               {
                  AxIdx = CalGlobalAxisIndex(j, i);
                  if (AxIdx > -1 && memOffsetVal[AxIdx] != 0.0)
                  {
                     CommonOffsetVal = true;
                     break;
                  }
               }
               if (CommonOffsetVal != CommonOffsetIs[i])
               {
                  CommonOffsetIs[i] = CommonOffsetVal;      //Remember value till next change!
                  EventCommonOffsetIsFire(i);
               }
            }     //Channel used
         }     //for channel
         return CommonOffsetVal;
      }


      /// <summary>
      /// An axis counts as out of position only when its loop is closed, its commanded velocity is
      /// 0, it is referenced, and |PosErr| exceeds its Inpos parameter. The first such axis in each
      /// used channel is named. The return value is the flag of the last used channel.
      /// </summary>
      public static bool RefreshAxisInposGetOutOf()
      {
         //Check only once per call for active channels only:
         int AxIdx = -1;
         bool AxisOutofInposVal = false;
         string AxisName = "";
         double lInpos = 0.0;
         for (int i = 0; i < Config.NumberOfChannels; i++)
         {
            if (Parameters.Params.ArrayChannelsUsed[i])
            {
               AxisOutofInposVal = false;
               AxisName = "";
               for (int j = 0; j < ChannelAxisList[i].Count; j++)
               {
                  AxIdx = CalGlobalAxisIndex(j, i);
                  if (AxIdx > -1)
                  {
                     if ((Measure.Axes.AxData[AxIdx].Status == Direct.Measure.Axes.PhysAxStates.AxLoopClosed) && (Measure.Axes.AxData[AxIdx].ComVel == 0.0) && (Measure.Axes.AxData[AxIdx].RefOk))
                     {
                        lInpos = Parameters.Params.Axis[AxIdx].Inpos;
                        if (Math.Abs(Measure.Axes.AxData[AxIdx].PosErr) > lInpos)
                        {
                           // Robot channels use the Name2 parameter and other channel types use
                           // Name. An empty name falls back to "A" plus the one-based number, so
                           // AxIdx 2 gives "A3.".
                           if (Parameters.Params.Channel[i].Type == Parameters.Params.FormTypeEnum.Robot)
                           {
                              AxisName = Parameters.Params.Axis[AxIdx].Name2;
                           }
                           else
                           {
                              AxisName = Parameters.Params.Axis[AxIdx].Name;
                           }
                           if (AxisName.Length == 0)
                           {
                              AxisName = "A" + (AxIdx + 1) + ".";
                           }
                           AxisOutofInposVal = true;
                           break;
                        }
                     }
                  }

               }
               // The name is saved only when the flag flips. While the flag stays true, a
               // different offending axis does not update AxisOutofInposName.
               if (AxisOutofInposVal != AxisOutofInposIs[i])
               {
                  AxisOutofInposIs[i] = AxisOutofInposVal;
                  AxisOutofInposName[i] = AxisName;
                  EventAxisOutofInposIsFire(i);
               }
            }     //Channel used
         }     //for channel
         return AxisOutofInposVal;
      }
   }
}
