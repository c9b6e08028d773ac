using System;

namespace AlnoTo.Direct.ToolManagement
{
    public class SingleEditTool
    {
        /*****************************************************************
         * Istanzia il dato target dalla tabella
         * nella riga del tool
         * in fase di ricopia da interfaccia di Sinumerik818Adapter
         ****************************************************************/
        public enum eDataTypes
        {
            /// <summary>Identificativo del tool.</summary>
            tId = 1,
            /// <summary>Tipo di tool (toolConfigInt.id[0]).</summary>
            tInfo,
            /// <summary>Larghezza del tool in mm.</summary>
            tWidth,
            /// <summary>Stato della vita utile.</summary>
            tLifeState,
            /// <summary>Vita utile corrente.</summary>
            tLifeCount,
            /// <summary>Valore massimo della vita utile.</summary>
            tLifeMax,
            /// <summary>Valore del preavviso della relativa vita utile.</summary>
            tLifeNotice,
            /// <summary>Indice H utilizzato.</summary>
            tH_index,
            /// <summary>Indice D utilizzato.</summary>
            tD_index,
            /// <summary>Indice G utilizzato.</summary>
            tG_index,
            /// <summary>Indice W utilizzato.</summary>
            tW_index,
            /// <summary>Velocità del mandrino associata al tool.</summary>
            tSpindleSpeed,
            /// <summary>Avanzamento associato al tool.</summary>
            tFeedRate,
            /// <summary>Bit utente.</summary>
            tUserBit,
            /// <summary>Direzione fresatura.</summary>
            tPatternDir,
        }

        public static int testToolRow_dataInt(eDataTypes dataId, int data)
        {
            return SingleEditToolSerialize.testToolRow_dataInt((int)dataId, data);
        }
        public static int testToolRow_dataUInt(eDataTypes dataId, uint data)
        {
            return SingleEditToolSerialize.testToolRow_dataUInt((int)dataId, data);
        }
        public static int gettestToolRow_dataInt(eDataTypes dataId)
        {
            return SingleEditToolSerialize.gettestToolRow_dataInt((int)dataId);
        }
        public static int testToolRow_dataDouble(int dataId, Double data)
        {
            return SingleEditToolSerialize.testToolRow_dataDouble(dataId, data);
        }
        public static int testToolRow_dataString(String data)
        {
            return SingleEditToolSerialize.testToolRow_dataString(data);
        }

    }
}
