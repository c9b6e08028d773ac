/*
 * Keeps a per-channel copy of the graphics state in static arrays and tells subscribers when new
 * line vectors or a buffer clear appear. Init creates the arrays, sized by
 * Direct.Config.NumberOfChannels, and must run before RefreshGraph. On each refresh, RefreshGraph
 * copies the actual position and color of every used channel and compares the buffer's vector ID
 * and clear counter with the values remembered here. GetGraphVector fetches vectors and stores the
 * last one's Counter in LastVectorID, so the next RefreshGraph can tell whether vectors are still
 * unfetched. The event runs through AutoRefresh.MainControl when that is set.
 */
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Common;
using System;

namespace AlnoTo.Channel
{
    public class GraphicsLine
    {
        /// <summary>
        /// Passed unchanged as the DataLength argument of the event; nothing in this class writes
        /// it after Init.
        /// </summary>
        public static int[] GrapPuffDistance = null;
        /// <summary>
        /// Per channel, whether the last RefreshGraph saw vectors not yet fetched; the event fires
        /// only when this flips or a clear occurs.
        /// </summary>
        public static bool[] GrapPuffDistanceBool = null;
        public static UInt64[] GrapFullPushIndex = null;
        /// <summary>
        /// Counter of the last vector fetched by GetGraphVector; UInt32.MaxValue means nothing has
        /// been fetched since Init or the last clear.
        /// </summary>
        public static UInt32[] LastVectorID = null;
        public static UInt16[] LastClearCounter = null;
        public static Direct.Channel.GraphicsLine.CGraphVector[] GraphActPos = null;   // the position in the actual block
        public static Int16[] GraphActColor = null;
        private static EventGraphDataDelegate _rGraphData = null;

        public delegate void EventGraphDataDelegate(int chIndex, int DataLength, bool wasClear, EventArgs e);
        public static event EventGraphDataDelegate EventGraphData
        {
            // The custom accessors combine handlers into _rGraphData, so EventGraphDataFire can
            // pass the whole multicast delegate to Invoke at once.
            add { _rGraphData += value; }
            remove { _rGraphData -= value; }
        }

        /// <summary>
        /// Eventroutine that fires an event with the channel number
        /// </summary>
        public static void EventGraphDataFire(int chIndex, int DataLength, bool wasClear)
        {
            if (_rGraphData != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    // Packs the arguments in the delegate's parameter order and calls every
                    // handler through MainControl.Invoke; without a control the handlers run on
                    // the calling thread.
                    AutoRefresh.MainControl.Invoke(_rGraphData, new Object[] { chIndex, DataLength, wasClear, new EventArgs() });
                }
                else
                {
                    _rGraphData(chIndex, DataLength, wasClear, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Initialisiert die statischen Member
        /// </summary>
        public static void Init()
        {
            // Each array is created only while still null, so calling Init again keeps the state
            // already gathered.
            if (GraphicsLine.GrapPuffDistance == null)
            {
                GraphicsLine.GrapPuffDistance = new int[Direct.Config.NumberOfChannels];
            }
            if (GraphicsLine.GrapPuffDistanceBool == null)
            {
                GraphicsLine.GrapPuffDistanceBool = new bool[Direct.Config.NumberOfChannels];
            }
            if (GraphicsLine.GrapFullPushIndex == null)
            {
                GraphicsLine.GrapFullPushIndex = new UInt64[Direct.Config.NumberOfChannels];
            }
            if (GraphicsLine.LastVectorID == null)
            {
                GraphicsLine.LastVectorID = new UInt32[Direct.Config.NumberOfChannels];
                for (int i = 0; i < LastVectorID.Length; i++)
                {
                    // Starting at UInt32.MaxValue makes the first refresh count any other buffer
                    // vector ID as unfetched data.
                    LastVectorID[i] = UInt32.MaxValue;
                }
            }
            if (GraphicsLine.LastClearCounter == null)
            {
                GraphicsLine.LastClearCounter = new UInt16[Direct.Config.NumberOfChannels];
            }

            if (GraphicsLine.GraphActPos == null)
            {
                GraphicsLine.GraphActPos = new Direct.Channel.GraphicsLine.CGraphVector[Direct.Config.NumberOfChannels];
            }
            if (GraphicsLine.GraphActColor == null)
            {
                GraphicsLine.GraphActColor = new Int16[Direct.Config.NumberOfChannels];
            }
        }
        
        /// <summary>
        /// Called on every general refresh; reads the actual graphic position and checks the current vector ID of each channel.
        /// </summary>	
        public static unsafe void RefreshGraph()
        {
            bool IsClear = false;
            UInt64 FullPushIndex = 0;
            for (int iCh = 0; iCh < Direct.Config.NumberOfChannels; iCh++)
            {
                if (AlnoTo.Parameters.Params.ArrayChannelsUsed[iCh])
                {
                    //INtime comm uses Interface.eVELRETORRtType.INtimeLocal
                    if (VELRETORInternal.Interface.CommInterfaceType == VELRETORInternal.Interface.eVELRETORRtType.INtimeLocal)
                    {
                        // The pointer read copies the values straight from state for the local
                        // INtime interface; other interfaces go through the Direct calls below.
                        GraphActPos[iCh] = *StateInternal.GetPtrGraphActPos(iCh);
                        GraphActColor[iCh] = *StateInternal.GetPtrGraphActGcode(iCh);
                    }
                    else
                    {
                        Direct.Channel.GraphicsLine.GetGraphActVect(iCh, ref GraphActPos[iCh]);
                        // A failed color read leaves 0 rather than the previous channel color.
                        if (Direct.Channel.GraphicsLine.GetGraphActColor(iCh, ref GraphActColor[iCh]) == false)
                            GraphActColor[iCh] = 0;
                    }

                    // Example: with LastVectorID 10 and a buffer ID of 15, puff is true and the
                    // event fires once if the stored flag was false. Later refreshes stay quiet
                    // until GetGraphVector moves LastVectorID to 15, which flips puff back to
                    // false without an event.
                    bool puff = Convert.ToBoolean(LastVectorID[iCh] != State.ChMemState[iCh].GraphBuffVectorId);
                    // Any change of the clear counter, in either direction, counts as a clear; the
                    // new counter is remembered right after.
                    IsClear = State.ChMemState[iCh].GraphBuffClearCounter != LastClearCounter[iCh];

                    FullPushIndex = State.ChMemState[iCh].GraphBuffVectorId;
                    LastClearCounter[iCh] = State.ChMemState[iCh].GraphBuffClearCounter;

                    if (IsClear == true)
                    {
                        // After a clear, the fetched position is forgotten so pending data is
                        // judged from scratch.
                        LastVectorID[iCh] = UInt32.MaxValue;
                    }
                    if (puff != GrapPuffDistanceBool[iCh] || IsClear == true)
                    {
                        GrapPuffDistanceBool[iCh] = puff;
                        if (IsClear == true)
                        {
                            GrapFullPushIndex[iCh] = 0;
                        }
                        else
                        {
                            GrapFullPushIndex[iCh] = LastVectorID[iCh];
                        }
                        if (puff == true || IsClear == true)
                        {
                            GraphicsLine.EventGraphDataFire(iCh, GrapPuffDistance[iCh], IsClear);
                        }
                    }
                    // Each pass ends with GrapFullPushIndex holding the buffer's current vector
                    // ID.
                    GrapFullPushIndex[iCh] = FullPushIndex;
                }
            }
        }
        /// <summary>
        /// This function returns the current valid vectors and a boolean whether there are valid and the vectors are the current ones.
        /// </summary>
        /// <param name="iCh">Channelindex for which the vectors are</param>
        /// <param name="iStartVectorId">Start vectorId for the result vectors</param>
        /// <param name="ioNumbOfVects">Number of vectors, gets modified if there are not sufficient vectors in the buffer</param>
        /// <param name="oCoords">Output vector array</param>
        /// <param name="oClearCount">Clearcounter for identifiying whether a clear was done</param>
        /// <returns>Wether the function call was successful</returns>
        public static int GetGraphVector(int iCh, UInt32 iStartVectorId, ref int ioNumbOfVects, ref Direct.Channel.GraphicsLine.CGraphVector[] oCoords, ref UInt16 oClearCount)
        {
            int status = Direct.Channel.GraphicsLineSerialize.GetGraphVector(iCh, iStartVectorId, ref ioNumbOfVects, ref oCoords, ref oClearCount);
            // Only a positive status with at least one vector updates LastVectorID. Zero vectors
            // or a non-positive status leave it as it was, so RefreshGraph keeps reporting pending
            // data.
            if (status > 0)
            {
                if (ioNumbOfVects > 0)
                {
                    LastVectorID[iCh] = oCoords[ioNumbOfVects - 1].Counter;
                }
            }
            return status;
        }
    }
}
