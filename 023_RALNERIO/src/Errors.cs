namespace RALNERIO
{
    /// <summary>
    /// State and error codes of the pocket calculation (GenerateContourCalc, GenerateToolPathCalc)
    /// and of the offset calculation (OffsetCalc).
    /// </summary>
    public class Errors
    {
        /// <summary>
        /// A calculation holds the code of the stage it is in and returns it when that stage
        /// fails, so a stage code is also the error of that stage. The ready codes are NoErrors,
        /// which the callers check for. The ...Error and ...NoInputted names are the names under
        /// which the panel reports the stage and check codes; each is the same value.
        /// </summary>
        public enum Errorcodes
        {
            NoErrors = 0,
            PartWorkExists = 1,

            // Contour calculation (GenerateContourCalc), in the order of its stages
            ContCalcStarted = 10,
            ContDataConversion = 11,
            ContReading = 12,
            ContProcessing = 13,
            ContSamplepoints = 14,
            ContLargeElement = 15,
            ContCalcIsland = 16,
            ContCalcDisk = 17,
            ContWriteRawfiles = 18,
            ContReady = NoErrors,
            ContourNoErrors = NoErrors,

            // Tool path calculation (GenerateToolPathCalc): technology data checks and stages
            PathCalcStarted = 20,
            PathDataConversion = 21,
            TooldiameterError = 22,
            StepoverError = 23,
            HelicalradiusError = 24,
            AlfaError = 25,
            ZError = 26,
            ZbiztError = 27,
            ZHelicalError = 28,
            ApError = 29,
            RoundingradiusError = 30,
            PathStartpoint = 31,
            PathCalcpoints = 32,
            PathLargeHelicalradius = 33,
            PathLargeCircle = 34,
            PathCodewriting = 35,
            PathReady = NoErrors,

            // Offset calculation (OffsetCalc)
            OffsetCalcStarted = 40,
            OffsetContReading = 41,
            OffsetContProcessing = 42,
            OffsetSamplepoints = 43,
            OffsetCalc = 44,
            OffsetReady = NoErrors,

            // The same codes under the names of their messages
            ScanContourError = ContReading,
            ProcContourError = ContProcessing,
            KeiteConturError = ContSamplepoints,
            ProcIslandContourError = ContCalcIsland,
            CountCirclesError = ContCalcDisk,
            WritingNCWindowError = ContWriteRawfiles,
            ContourLargeElementError = ContLargeElement,
            ToolDiameterNoInputted = TooldiameterError,
            StepsizeNoInputted = StepoverError,
            HelicalradiusNoInputted = HelicalradiusError,
            AlfaNoInputted = AlfaError,
            ZNoInputted = ZError,
            ZLargerZbiztError = ZbiztError,
            APNoInputted = ApError,
            RoundingradiusNoInputted = RoundingradiusError,
            CalcStartpointError = PathStartpoint,
            CalcPathArcError = PathCalcpoints,
            HelicalPathError = PathLargeHelicalradius,
            CircleLargeError = PathLargeCircle,
            DevelopNCError = PathCodewriting,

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
