/*
 * Exposes a public static entry point that builds a system report by passing every argument
 * unchanged to SystemReportInternal.GenerateSystemReport and returning its string.
 */
using System.Collections.Generic;

namespace ZentaDex
{
    /// <summary>
    /// Creates a system report
    /// </summary>
    public static class SystemReport
    {
        public static string GenerateSystemReport(JALDERIO.EtherCat pEtherCAT, string tDirectory, List<string> tCncVersionTypes, List<string> tCncVersionsValues, string jobTextNumber)
        {
            // Nothing is checked or changed here, so null handling and report content rest wholly
            // on SystemReportInternal.
            return ZentaDex.SystemReportInternal.GenerateSystemReport(pEtherCAT, tDirectory, tCncVersionTypes, tCncVersionsValues, jobTextNumber);
        }
    }
}
