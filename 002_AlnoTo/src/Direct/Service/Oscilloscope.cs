/*
 * Static facade over OscilloscopeSerialize. Every member except SetmeasuredForScope passes its
 * arguments and ref/out parameters straight through and returns whatever the serializer returns.
 * Overloads choose between single and multi variants: the two GetData overloads map to GetData and
 * GetMultiData, and the two SetData overloads map to SetData and SetMultiData. Nothing is stored
 * here, so any required order of calls such as Init, SetSource, Start and Stop is left to the
 * serializer. SetmeasuredForScope checks the index range before forwarding.
 */
using System;
namespace AlnoTo.Direct.Service
{
    public class Oscilloscope
    {
        public static Int32 GetNumberOfData()
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetNumberOfData();
        }

        public static Int32 GetInitNumberOfData()
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetInitNumberOfData();
        }

        /// <summary>
        /// Single-value read. Both the bool result and ret come unchanged from
        /// OscilloscopeSerialize.GetData.
        /// </summary>
        public static bool GetData(Int32 ch, Int32 index, ref double ret)
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetData(ch, index, ref ret);
        }

        /// <summary>
        /// Multi-value read mapped to GetMultiData. oData and oLastMin are passed by ref, so the
        /// serializer may fill them or replace the arrays themselves, and ioNumbOfData carries a
        /// count in both directions.
        /// </summary>
        public static Int32 GetData(Int32 ch, Int32 iStartPixel, double iSamplePerPix, Int32 iPixelPerDiv, Int32 iStartIndex, Int32 iEndPosition, ref Int32 ioNumbOfData, ref double[] oData, ref byte[] oLastMin)
        {
            return OscilloscopeSerialize.GetMultiData(ch, iStartPixel, iSamplePerPix, iPixelPerDiv, iStartIndex, iEndPosition, ref ioNumbOfData, ref oData, ref oLastMin);
        }

        public static bool SetData(Int32 ch, Int32 index, double set)
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.SetData(ch, index, set);
        }

        /// <summary>
        /// Multi-value write mapped to SetMultiData. iData is passed by value, so the serializer
        /// can change its elements but not the caller's array reference.
        /// </summary>
        public static Int32 SetData(Int32 ch, Int32 iStartIndex, Int32 iNumbOfData, double[] iData)
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.SetMultiData(ch, iStartIndex, iNumbOfData, iData);
        }

        public static Int32 GetMax(Int32 ch, ref double ret)
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetMax(ch, ref ret);
        }

        public static Int32 GetMinMax(Int32 ch, ref double min, ref double max)
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetMinMax(ch, ref min, ref max);
        }

        /// <summary>
        /// ret is an out parameter, so the serializer must assign it before returning normally,
        /// even though no status is returned.
        /// </summary>
        public static void GetSamplingRate(out double ret)
        {
            AlnoTo.Direct.Service.OscilloscopeSerialize.GetSamplingRate(out ret);
        }

        public static bool SetSamplingRate(double value)
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.SetSamplingRate(value);
        }

        public static void GetBaseSamplingRate(out double ret)
        {
            AlnoTo.Direct.Service.OscilloscopeSerialize.GetBaseSamplingRate(out ret);
        }

        public static void GetSecPerDivX(out double ret)
        {
            AlnoTo.Direct.Service.OscilloscopeSerialize.GetSecPerDivX(out ret);
        }

        public static void SetSecPerDivX(double value)
        {
            AlnoTo.Direct.Service.OscilloscopeSerialize.SetSecPerDivX(value);
        }

        public static int GetCounter()
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetCounter();

        }

        public static int GetCountCikl()
        {
            return AlnoTo.Direct.Service.OscilloscopeSerialize.GetCountCikl();
        }

        public static void GetPixelPerDiv(out double ret)
        {
            AlnoTo.Direct.Service.OscilloscopeSerialize.GetPixelPerDiv(out ret);
        }

        public static void SetSource(int ch, int reg, uint param1, uint param2)
        {
            OscilloscopeSerialize.SetSource(ch, reg, param1, param2);
        }

        public static void Start()
        {
            OscilloscopeSerialize.Start();
        }

        public static void Stop()
        {
            OscilloscopeSerialize.Stop();
        }

        public static void SetTrig(Int32 ch)
        {
            OscilloscopeSerialize.SetTrig(ch);
        }

        public static Int32 GetTrig()
        {
            return OscilloscopeSerialize.GetTrig();
        }

        public static void SetTriggerLevel(double level)
        {
            OscilloscopeSerialize.SetTriggerLevel(level);
        }

        public static int GetNumberOfChannels()
        {
            return OscilloscopeSerialize.GetNumberOfChannels();
        }

        public static void Init()
        {
            OscilloscopeSerialize.Init();
        }

        public static void ResetParameters()
        {
            OscilloscopeSerialize.ResetParameters();
        }

        public static void SetCtrlWidth(int value)
        {
            AlnoTo.Direct.Service.OscilloscopeSerialize.SetCtrlWidth(value);
        }

        public static void SetTriggerValueUp(bool value)
        {
            OscilloscopeSerialize.SetTriggerValueUp(value);
        }

        public static bool GetTriggerManual()
        {
            return OscilloscopeSerialize.GetTriggerManual();
        }

        public static void SetTriggerManual(bool value)
        {
            OscilloscopeSerialize.SetTriggerManual(value);
        }

        public static Int32 GetTrigPosition()
        {
            return OscilloscopeSerialize.GetTrigPosition();
        }

        public static bool GetReady()
        {
            return OscilloscopeSerialize.GetReady();
        }

        public static bool GetTrigged()
        {
            return OscilloscopeSerialize.GetTrigged();
        }

        /// <summary>
        /// symbName is forwarded unchanged; any handling of null or unknown names happens in
        /// OscilloscopeSerialize.
        /// </summary>
        public static int GetScopeId(string symbName)
        {
            return OscilloscopeSerialize.GetScopeId(symbName);
        }

        public static int GetNumberOfScopeSymb()
        {
            return OscilloscopeSerialize.GetNumberOfScopeSymb();
        }

        public static void GetSymbNameRtScope(int id, out string Symb)
        {
            OscilloscopeSerialize.GetSymbNameRtScope(id, out Symb);
        }

        public static void GetScopeValRtPlc(uint id, uint param1, uint param2, ref double ret)
        {
            OscilloscopeSerialize.GetScopeValRtPlc(id, param1, param2, ref ret);
        }

        public static int GetEndPos()
        {
            return OscilloscopeSerialize.GetEndPos();
        }

        public static bool GetChUsed(int ch)
        {
            return OscilloscopeSerialize.GetChUsed(ch);
        }

        /// <summary>
        /// The Int32 result is returned directly. The eight ref values hold whatever the serializer
        /// leaves in them.
        /// </summary>
        public static int GetTrigAndPos(ref int oUsedChs, ref bool oTriggered, ref int oTrigCh, ref bool oReady, ref int oCount, ref int oCountCyc, ref int oEndPos, ref int oTrigPos)
        {
            return OscilloscopeSerialize.GetTrigAndPos(ref oUsedChs, ref oTriggered, ref oTrigCh, ref oReady, ref oCount, ref oCountCyc, ref oEndPos, ref oTrigPos);
        }

        public static void GetDAvg(int ch, ref double value)
        {
            OscilloscopeSerialize.GetDAvg(ch, ref value);
        }

        public static byte GetScopeSymb(uint id, ref string symbname, ref string param1name, ref string param2name, ref string comment)
        {
            return OscilloscopeSerialize.GetScopeSymb(id, ref symbname, ref param1name, ref param2name, ref comment);
        }

        /// <summary>
        /// Only index 0 to 3 reaches SetMeasuredValue. Any other index leaves measure at 0 and
        /// returns false without calling the serializer. A nonzero result maps to true, so index 2
        /// with a result of 5 gives true, while index 4 gives false.
        /// </summary>
        public static bool SetmeasuredForScope(Int32 ch, Int32 index, double setvalue)
        {
            Int32 measure = 0;
            if (index >= 0 && index < 4)
            {
                measure = OscilloscopeSerialize.SetMeasuredValue(ch, index, setvalue);
            }
            return measure != 0;
        }
    }
}
