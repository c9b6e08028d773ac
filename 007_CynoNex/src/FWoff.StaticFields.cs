using System.Collections.Generic;
using System.Windows.Forms;


using System.Globalization;    // для стрингов в группах и десятичной точи для double

using CalraDor;
using MiriRel;

using TelmeDor;

namespace CynoNex
{
    public partial class FWoff : TouchForm
    {
        //----------------------------
        // Переменные
        private static System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();  // для вывода запятой
        public static bool oldG7_1Call = false;     // компенсация с настройкой параметра ST файла

        public static bool NoChangeTWpNr = false;   // запретить менять нумерацияю Т и WP, при изменении нумерации в ядре
        public static bool NeedMachPos = false;     // трансформировать машинные значения
        public static bool NeedCommonAngle = true;  // трансформировать машинные значения в обе СК
        public static bool NewBackcolor = false;
        private static bool NewEnReplaceLoc = true;

        public static List<int> ListOfWorkForT = new List<int>();
        public static List<int> ListOfWorkForWP = new List<int>();

        private static bool bEnCommonCalc = true;
    }
}
