using SELRADOR.MainCtrls.DialogresultData;

namespace SELRADOR.MachinePostProc
{
    /// <summary>
    /// Static, changeable answers for file dialogs and file names. Changing one affects every
    /// caller in the process until it is set back.
    /// </summary>
    public class UnitTestParams
    {
        public static NCTDialogResultData CreateFile = NCTDialogResultData.OK;
        public static string TestFileName = "TestFileName123";
        public static string OfdFileName = "TestOldFileName";
        public static NCTDialogResultData WantToSave = NCTDialogResultData.No;
        public static NCTDialogResultData OpenFileDialogOK = NCTDialogResultData.OK;
    }
}
