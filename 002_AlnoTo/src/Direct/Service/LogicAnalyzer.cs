/*
 * Exposes the logic analyzer's operations as public static methods, each forwarding its arguments
 * unchanged to the like-named LogicAnalyzerSerialize method and returning that method's result.
 * The class keeps no state of its own. The only renamed forward is the multi-value GetAnalData
 * overload, which calls GetAnalMultiData.
 */
using System;

namespace AlnoTo.Direct.Service
{
    public class LogicAnalyzer
    {
        public static int GetAnalData(int index)
        {
            return LogicAnalyzerSerialize.GetAnalData(index);
        }

        /// <summary>
        /// All six values, including the trig and isTrue flags, pass through as given; index is not
        /// range-checked here.
        /// </summary>
        public static void SetAnalSource(int index, int id, int p1, int p2, bool trig, bool isTrue)
        {
            LogicAnalyzerSerialize.SetAnalSource(index, id, p1, p2, trig, isTrue);
        }

        public static void ResetAnalParameters()
        {
            LogicAnalyzerSerialize.ResetAnalParameters();
        }

        public static void StartAnal()
        {
            LogicAnalyzerSerialize.StartAnal();
        }

        public static void StopAnal()
        {
            LogicAnalyzerSerialize.StopAnal();
        }

        public static bool GetAnalTrig()
        {
            return LogicAnalyzerSerialize.GetAnalTrig();
        }

        public static bool GetAnalReady()
        {
            return LogicAnalyzerSerialize.GetAnalReady();
        }

        public static int GetAnalTrigTime()
        {
            return LogicAnalyzerSerialize.GetAnalTrigTime();
        }

        public static int GetAnalStopTime()
        {
            return LogicAnalyzerSerialize.GetAnalStopTime();
        }

        public static int GetSizeOfAnalPuff()
        {
            return LogicAnalyzerSerialize.GetSizeOfAnalPuff();
        }

        public static bool GetAnalStart()
        {
            return LogicAnalyzerSerialize.GetAnalStart();
        }

        public static int GetAnalTime()
        {
            return LogicAnalyzerSerialize.GetAnalTime();
        }

        public static int GetAnalCycle()
        {
            return LogicAnalyzerSerialize.GetAnalCycle();
        }

        public static bool GetAnalUsed(int index)
        {
            return LogicAnalyzerSerialize.GetAnalUsed(index);
        }

        public static void SetAnalTime(bool plc)
        {
            LogicAnalyzerSerialize.SetAnalTime(plc);
        }

        /// <summary>
        /// oUsed is passed by ref, so the serializer's value replaces the caller's variable; the
        /// int return is forwarded as is.
        /// </summary>
        public static int GetAnalUsedAll(ref UInt32 oUsed)
        {
            return LogicAnalyzerSerialize.GetAnalUsedAll(ref oUsed);
        }

        /// <summary>
        /// Block read: all four ref arguments, including the oData array reference itself, may be
        /// replaced by the callee, so read ioNumbOfData and oData after the call rather than
        /// trusting what was passed.
        /// </summary>
        public static int GetAnalData(int iStartIndex, ref int ioNumbOfData, ref int[] oData, ref int oTrigTime)
        {
            return LogicAnalyzerSerialize.GetAnalMultiData(iStartIndex, ref ioNumbOfData, ref oData, ref oTrigTime);
        }

        /// <summary>
        /// Five results come back through ref parameters in a single call; the int return is
        /// forwarded unchanged.
        /// </summary>
        public static int GetAnalTimeAndPos(ref int oTime, ref int oTrigTime, ref bool oTrigd, ref bool oReady, ref bool oAnalStarted)
        {
            return LogicAnalyzerSerialize.GetAnalTimeAndPos(ref oTime, ref oTrigTime, ref oTrigd, ref oReady, ref oAnalStarted);
        }
    }
}
