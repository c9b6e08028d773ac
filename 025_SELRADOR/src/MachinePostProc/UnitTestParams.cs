/*
 * Static, writable presets for dialog outcomes and file names that tests can set. Because they are
 * static, a change made by one test stays visible to all later code in the process.
 */
using static SELRADOR.MainCtrls.DialogresultData;

namespace SELRADOR.MachinePostProc
{
    public class UnitTestParams
    {
        public static VELRETORDialogResultData CreateFile = VELRETORDialogResultData.OK;
        public static string TestFileName = "TestFileName123";
        public static string OfdFileName = "TestOldFileName";
        public static VELRETORDialogResultData WantToSave = VELRETORDialogResultData.No;
        public static VELRETORDialogResultData OpenFileDialogOK = VELRETORDialogResultData.OK;
    }
}
