namespace RALNERIO
{
    /// <summary>
    /// State and error codes of the step roughing (FCM_GenerateToolPathCalc).
    /// </summary>
    public class FCM_Errors
    {
        /// <summary>
        /// As in Errors: the calculation returns the code of the stage it failed in, and PathReady
        /// is NoErrors, which the callers check for. The FCM_Err_...NoInputted names are the
        /// names under which the panel reports the technology data checks; each is the same
        /// value.
        /// </summary>
        public enum Errorcodes
        {
            NoErrors = 0,
            PartWorkExists = 1,

            // Stages
            PathCalcStarted = 10,
            PathDataConversion = 11,
            ContReading = 12,
            ContCalcStarted = 13,
            PathReady = NoErrors,

            // Technology data checks
            TooldiameterError = 20,
            StepoverError = 21,
            HelicalradiusError = 22,
            AlfaError = 23,
            ZError = 24,
            ZbiztError = 25,
            ApError = 26,
            RoundingradiusError = 27,

            // The same codes under the names of their messages
            FCM_Err_ScanContourError = ContReading,
            FCM_Err_ToolDiameterNoInputted = TooldiameterError,
            FCM_Err_StepsizeNoInputted = StepoverError,
            FCM_Err_HelicalradiusNoInputted = HelicalradiusError,
            FCM_Err_AlfaNoInputted = AlfaError,
            FCM_Err_ZNoInputted = ZError,
            FCM_Err_ZLargerZbiztError = ZbiztError,
            FCM_Err_APNoInputted = ApError,
            FCM_Err_RoundingradiusNoInputted = RoundingradiusError,

            // Messages of the pocket calculation, not reached by the step roughing
            FCM_Err_ProcContourError = 30,
            FCM_Err_KeiteConturError = 31,
            FCM_Err_ProcIslandContourError = 32,
            FCM_Err_CountCirclesError = 33,
            FCM_Err_DevelopNCError = 34,
            FCM_Err_CalcStartpointError = 35,
            FCM_Err_CalcPathArcError = 36,
            FCM_Err_WritingNCWindowError = 37,
            FCM_Err_CircleLargeError = 38,
            FCM_Err_ContourLargeElementError = 39,
            FCM_Err_HelicalPathError = 40,

            // Internal calculation errors
            Error_100 = 100,
            Error_101 = 101,
            Error_102 = 102,
            Error_103 = 103,
            Error_104 = 104,
            Error_200 = 200,
            Error_201 = 201,
            Error_202 = 202,
            Error_203 = 203,
            Error_204 = 204
        }
    }
}
