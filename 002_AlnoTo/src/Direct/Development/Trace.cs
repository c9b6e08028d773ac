using System;
using System.Runtime.InteropServices;

// interface interfaces to channel buffer

namespace AlnoTo.Direct.Development
{
    /// <summary>
    /// dummy to keep template after c++ RPC changes
    /// </summary>
    public class Trace
    {
        /// <summary>
        /// Wrapper for TraceStart
        /// </summary>
        public static void Start()
        {
            TraceSerialize.Start();
        }

        /// <summary>
        /// Wrapper for TraceStop
        /// </summary>
        public static void Stop()
        {
            TraceSerialize.Stop();
        }

        public static Byte IsRunning()
        {
            return TraceSerialize.IsRunning();
        }
        /// <summary>
        /// diese Funktion liefert den Schreibindex im Ringpuffer
        /// </summary>
        /// <returns></returns>
        public static Int32 GetIndex()
        {
            return TraceSerialize.GetIndex();
        }

        /// <summary>
        /// Diese Funktion liefert die Puffergröße
        /// (== Anzahl der möglichen Aufzeichnungen)
        /// </summary>
        /// <returns></returns>
        public static Int32 GetBuffSize()
        {
            return TraceSerialize.GetBuffSize();
        }

        public static Byte GetRec(Int32 i, ref Int32 Time, ref String Name, ref Double P1, ref Double P2)
        {
            return TraceSerialize.GetRec(i, ref Time, ref Name, ref P1, ref P2);
        }

        public static void CsharpTrace(Int32 param)
        {
            TraceSerialize.CsharpTrace(param);
        }
    }

    class TraceDLL
    {
        /// <summary>
        /// Diese Funktion startet die interne Aufzeichnung
        /// (in den internen Ringpuffer wird nach wie vor aufgezeichnet,
        /// aber von undefinierten Werten oder Werten die noch von der vorhergehenden Aufzeichnung stammen)
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerStart", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Start();

        /// <summary>
        /// Diese Funktion deaktiviert die interne Aufzeichnung
        /// (in den internen Ringpuffer wird aber nach wie vor aufgezeichnet)
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerStop", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Stop();

        [DllImport("NCTrtlib.dll", EntryPoint = "TracerIsRunning", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Byte IsRunning();

        /// <summary>
        /// diese Funktion liefert den Schreibindex im Ringpuffer
        /// </summary>
        /// <returns>Schreibindex im Ringpuffer</returns>                                                         
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerGetIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetIndex();

        /// <summary>
        /// Diese Funktion liefert die Puffergröße
        /// (== Anzahl der möglichen Aufzeichnungen)
        /// </summary>
        /// <returns>Puffergröße</returns>                                                         
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerGetBuffSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetBuffSize();

        /// <summary>
        /// Mit dieser Funktion wird der Inhalt der aufgezeichneten Daten abgefragt
        /// </summary>
        /// <param name="i">direkter Zugriff auf den Satz dessen Daten gelesen werden sollen</param>
        /// <param name="Time">enthält den Zeitstempel der Aufzeichnung:
        ///                  	     Bit 0 - 15 die Millisekunden
        ///                            Bit 16 - 31 die Sekunden
        /// dadurch kann das Gerät den Wrap-Around der Zeit für den Zeitstempel
        ///	des Ringpuffers berechnen und auf die selbe Zeitbasis normieren
        /// </param>                                                         
        /// <param name="Name">Eine Zeichenkette die den Namen der aufzuzeichneten Variablen enthält</param>                                                         
        /// <param name="P1">Der aufzuzeichnende Wert</param>                                                         
        /// <param name="P2">Der aufzuzeichnende Wert</param>                                                         
        /// <returns>0: Fehler; 1: alles ok   </returns>                                                         
        // diese Funktion liefert den Inhalt eines einzelnen Satzes
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerGetRec", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]    
        public static extern Byte GetRec(Int32 i, ref Int32 Time, ref IntPtr Name, ref Double P1, ref Double P2);

        /// <summary>
        /// Diese Funktion ermöglicht es aus C# heraus einen Aufzeichnungssatz zu erstellen
        /// </summary>
        /// <param name="param">Eine zweistellige Kennzahl aus der die auslösende C#-Funktion ersichtlich wird
        ///                            1. Stelle -> die C#-Zeile
        ///                            2. Stelle -> das C#-Script
        ///                        Die / die letzte Stelle dient dazu, besondere Ereignisse aufzuzeichnen
        /// </param> 
        [DllImport("NCTrt.dll", EntryPoint = "CsharpTrace", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CsharpTrace(Int32 param);
    }
}
