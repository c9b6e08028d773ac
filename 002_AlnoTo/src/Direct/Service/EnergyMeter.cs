using System;

namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// Svuj zdroj pro ziskavani dat elektroskokoveho vkazu
    /// </summary>
    public class EnergyMeter
    {
        #region Structures and enums
        /// <summary>
        /// Struktura pro kontejner energetickeho konzumu osy, vretena a videni motody na regulatoru
        /// </summary>
        public struct PWRCTRL
        {
            /// <summary>
            /// maska s nahozenym bitem pro sledovani daneho regulatoru
            /// </summary>
            public UInt32 Axes;
            /// <summary>
            /// maska s nahozenym bitem pro sledovani daneho regulatoru
            /// </summary>
            public UInt16 Spindles;
            /// <summary>
            /// maska s nahozenym bitem pro sledovani daneho regulatoru
            /// </summary>
            public Byte Channels;
        }

        /// <summary>
        /// Navratove hodnoty
        /// </summary>
        public enum PWRRESULT : byte
        {
            /// <summary>
            /// OK
            /// </summary>
            pwrRes_OK = 1,
            pwrRes_RUN = 10,
            pwrRes_STOP = 11,
            /// <summary>
            /// Chyba parametru
            /// </summary>
            pwrRes_ParErr = 15,
            /// <summary>
            /// Zadne vzorky nejsou pripraveny
            /// </summary>
            pwrRes_NoData = 16
        }

        /// <summary>
        /// Typy ukazatelu
        /// </summary>
        public enum PWRVAL : byte
        {
            /// <summary>
            /// Ucinna II, po tri faze 
            /// </summary>
            pwrVAL_Uavr = 0,
            /// <summary>
            /// Ucinna I, po tri faze -spotreba
            /// </summary>
            pwrVAL_Iavr = 1,
            /// <summary>
            /// Ucinny vykon
            /// </summary>
            pwrVAL_Peff = 2,
            /// <summary>
            /// Kosinus fi
            /// </summary>
            pwrVAL_CosF = 3,
            /// <summary>
            /// zdanlivy vykon
            /// </summary>
            pwrVAL_Seff = 4,
            /// <summary>
            /// Perioda vzorkovani(ve vzorcich) Melo by byt 100
            /// </summary>
            pwrVAL_Sbase = 5,
            pwrVAL_U1 = 6,
            pwrVAL_U2 = 7,
            pwrVAL_U3 = 8,
            pwrVAL_I1 = 9,
            pwrVAL_I2 = 10,
            pwrVAL_I3 = 11,
            /// <summary>
            /// Energeticky ukazatel preject 
            /// </summary>
            pwrVAL_EnerMeter = 100,
            /// <summary>
            /// Energeticky ukazatel po cyklu
            /// </summary>
            pwrVAL_UserMeter = 101,
            /// <summary>
            /// Energie ziskana rekuperaci regulatoru
            /// </summary>
            pwrVAL_RegenMeter = 102,
            /// <summary>
            /// Energie ziskana rekuperaci vcetne regulatoru
            /// </summary>
            pwrVAL_UserRegenMeter = 103
        }

        /// <summary>
        /// typ casu
        /// </summary>
        public enum PWRTIME : byte
        {
            /// <summary>
            /// realny cas
            /// </summary>
            pwrTIME_Now = 1,
            pwrTIME_User = 2,
            /// <summary>
            /// cas vzorku
            /// </summary>
            pwrTIME_Sample = 3
        }

        /// <summary>
        /// prikazy rizeni
        /// </summary>
        public enum PWRCTRLW : byte
        {
            /// <summary>
            /// spustit mereni
            /// </summary>
            pwrCTRL_START = 1,
            /// <summary>
            /// zastavit mereni
            /// </summary>
            pwrCTRL_STOP = 2,
            /// <summary>
            /// Vynulovat user counter
            /// </summary>
            pwrCTRL_SetUserMeter = 10,
            /// <summary>
            /// Vynulovat vsechny countery
            /// </summary>
            pwrCTRL_ResetAll = 11
        }

        /// <summary>
        /// Kontejner pro asynchroni scanner v CYCLE_TIME
        /// </summary>
        public struct PWRDATA
        {
            /// <summary>
            /// Okamzity prikon
            /// </summary>
            public float Power;
            /// <summary>
            /// Znacka urcujici rezim stroje, 3 bity - 0-smi, 1-priprava, 2-cyklus
            /// </summary>
            public UInt32 Marker;
        }

        #endregion

        /// <summary>
        /// Ovladaci prikazy
        /// </summary>
        /// <param name="iCtrl">prikaz</param>
        /// <returns>Vysledek</returns>
        public static PWRRESULT ControlWord(PWRCTRLW iCtrl)
        {
            return EnergyMeterSerialize.ControlWord(iCtrl);
        }

        /// <summary>
        /// Vraci obsazne data do bufferu o velikosti 64*35 prvku a soucasnou roli claneka
        /// </summary>
        /// <param name="oData">Kontejner dat</param>
        /// <param name="oIndex">Role claneka v kontejneru - tj ve kterem clanku se zlepsuji data</param>
        /// <returns>Vysledek</returns>
        public static PWRRESULT GetSamples(ref PWRDATA oData, ref UInt32 oIndex)
        {
            return EnergyMeterSerialize.GetSamples(ref oData, ref oIndex);
        }

        /// <summary>
        /// Cte mutex energetickench dat
        /// </summary>
        /// <param name="oRdMut">Mutex cteni</param>
        /// <param name="oWrMut">Mutex zapisu</param>
        /// <returns>Vysledek</returns>
        public static PWRRESULT GetStatus(ref UInt32 oRdMut, ref UInt32 oWrMut)
        {
            return EnergyMeterSerialize.GetStatus(ref oRdMut, ref oWrMut);
        }

        /// <summary>
        /// Pomocny scanovaci proces
        /// </summary>
        /// <param name="iMode">Vyvola ENB_Mix pro dany typ</param>
        /// <param name="oTime">Vraci LongTime z ENB_Mix</param>
        public static PWRRESULT GetTime(PWRTIME iMode, ref Int64 oTime)
        {
            return EnergyMeterSerialize.GetTime(iMode, ref oTime);
        }

        /// <summary>
        /// Hodnota pozadovaneho typu - prikon, energie, ukazatel
        /// </summary>
        /// <param name="iType">Ukazatel</param>
        /// <param name="oVal">Hodnota daneho typu</param>
        /// <returns>Vysledek</returns>
        public static PWRRESULT Value(PWRVAL iType, ref float oVal)
        {
            return EnergyMeterSerialize.Value(iType, ref oVal);
        }

    }
}
