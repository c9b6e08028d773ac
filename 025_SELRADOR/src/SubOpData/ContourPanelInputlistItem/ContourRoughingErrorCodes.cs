/*
 * Turns error codes from the RALNERIO path calculations into localized messages from lorleToLang:
 * GetStepErrText handles RALNERIO.FCM_Errors.Errorcodes and GetPocketErrText handles
 * RALNERIO.Errors.Errorcodes. Both are plain switch lookups with no state. Codes of matching names
 * get the same FCPM_Err text in both methods, the ten listed Error_ codes get the internal
 * calculation text, and any other value gets the unknown-error text.
 */
namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly; it has no fields, so
    /// every instance gives the same results.
    /// </summary>
    class ContourRoughingErrorCodes
    {
        /// <summary>
        /// Each case assigns one lorleToLang string and breaks, so the result depends only on
        /// errorCode.
        /// </summary>
        public string GetStepErrText(RALNERIO.FCM_Errors.Errorcodes errorCode)
        {
            // This starting value is never returned, since every case and the default assign
            // errorText.
            string errorText = "";
            switch (errorCode)
            {
                // The codes for the stages of contour handling each get their own text rather than
                // the shared internal calculation text.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ScanContourError:
                    {
                        errorText = lorleToLang.FCPM_Err_ScanContour;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ProcContourError:
                    {
                        errorText = lorleToLang.FCPM_Err_ProcContour;
                        break;
                    }
                // KeiteConturError maps to FCPM_Err_DiscContour; text names do not always match
                // code names, so find a message by its case, not by the text key.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_KeiteConturError:
                    {
                        errorText = lorleToLang.FCPM_Err_DiscContour;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ProcIslandContourError:
                    {
                        errorText = lorleToLang.FCPM_Err_ProcIslandContour;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_CountCirclesError:
                    {
                        errorText = lorleToLang.FCPM_Err_CountingCircles;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_DevelopNCError:
                    {
                        errorText = lorleToLang.FCPM_Err_DevNC;
                        break;
                    }
                // Start point and path calculation failures; CalcPathArcError is worded through
                // FCPM_Err_CalcPathPoint.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_CalcStartpointError:
                    {
                        errorText = lorleToLang.FCPM_Err_CalcStartPoint;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_CalcPathArcError:
                    {
                        errorText = lorleToLang.FCPM_Err_CalcPathPoint;
                        break;
                    }
                // WritingNCWindowError and CircleLargeError are reported with their own texts
                // rather than the internal calculation text.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_WritingNCWindowError:
                    {
                        errorText = lorleToLang.FCPM_Err_Writing;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_CircleLargeError:
                    {
                        errorText = lorleToLang.FCPM_Err_CircleLarge;
                        break;
                    }
                // From here through RoundingradiusNoInputted, except ZLargerZbiztError, the codes
                // report a value that was not entered; StepsizeNoInputted uses the stepover text
                // and APNoInputted the Ap text.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ToolDiameterNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_TooldiameterError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_StepsizeNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_StepoverError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_HelicalradiusNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_HelicalradiusError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_AlfaNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_AlfaError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ZNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_ZError;
                        break;
                    }
                // ZLargerZbiztError sits among the missing-input codes but is not one of them; it
                // has its own FCPM_Err_ZbiztError text.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ZLargerZbiztError:
                    {
                        errorText = lorleToLang.FCPM_Err_ZbiztError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_APNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_ApError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_RoundingradiusNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_RoundingradiusError;
                        break;
                    }
                // Element-size and helical-path problems; HelicalPathError is worded through
                // FCPM_Err_PathLargeHelicalradius.
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_ContourLargeElementError:
                    {
                        errorText = lorleToLang.FCPM_Err_ContLargeElement;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.FCM_Err_HelicalPathError:
                    {
                        errorText = lorleToLang.FCPM_Err_PathLargeHelicalradius;
                        break;
                    }
                // Error_100 to Error_104 and Error_200 to Error_204 all give the same
                // FCPM_Err_InternalCalculationError text, so the message alone does not
                // distinguish these ten codes; giving one its own text means changing only its
                // case.
                case RALNERIO.FCM_Errors.Errorcodes.Error_100:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_101:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_102:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_103:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_104:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                // Second group of numbered codes, handled exactly like the first.
                case RALNERIO.FCM_Errors.Errorcodes.Error_200:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_201:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_202:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_203:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.FCM_Errors.Errorcodes.Error_204:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                // Any value without a case, including an integer cast to the enum that matches no
                // member, ends here with the unknown-error text.
                default:
                    {
                        errorText = lorleToLang.FCPM_Err_Unknown;
                        break;
                    }
            }
            return errorText;
        }


        /// <summary>
        /// Same mapping as GetStepErrText for the RALNERIO.Errors.Errorcodes enum, whose members
        /// lack the FCM_Err_ prefix. The two switches are separate, so changing the text for one
        /// code needs the matching edit in the other to keep both messages alike.
        /// </summary>
        public string GetPocketErrText(RALNERIO.Errors.Errorcodes errorCode)
        {
            // As in GetStepErrText, every path assigns before returning, so this empty value is
            // never returned.
            string errorText = "";
            switch (errorCode)
            {
                case RALNERIO.Errors.Errorcodes.ScanContourError:
                    {
                        errorText = lorleToLang.FCPM_Err_ScanContour;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.ProcContourError:
                    {
                        errorText = lorleToLang.FCPM_Err_ProcContour;
                        break;
                    }
                // As in the step method, KeiteConturError gives the DiscContour text.
                case RALNERIO.Errors.Errorcodes.KeiteConturError:
                    {
                        errorText = lorleToLang.FCPM_Err_DiscContour;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.ProcIslandContourError:
                    {
                        errorText = lorleToLang.FCPM_Err_ProcIslandContour;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.CountCirclesError:
                    {
                        errorText = lorleToLang.FCPM_Err_CountingCircles;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.DevelopNCError:
                    {
                        errorText = lorleToLang.FCPM_Err_DevNC;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.CalcStartpointError:
                    {
                        errorText = lorleToLang.FCPM_Err_CalcStartPoint;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.CalcPathArcError:
                    {
                        errorText = lorleToLang.FCPM_Err_CalcPathPoint;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.WritingNCWindowError:
                    {
                        errorText = lorleToLang.FCPM_Err_Writing;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.CircleLargeError:
                    {
                        errorText = lorleToLang.FCPM_Err_CircleLarge;
                        break;
                    }
                // The missing-input codes, ToolDiameterNoInputted through
                // RoundingradiusNoInputted, map to the same texts as their FCM_Err_ counterparts.
                case RALNERIO.Errors.Errorcodes.ToolDiameterNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_TooldiameterError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.StepsizeNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_StepoverError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.HelicalradiusNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_HelicalradiusError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.AlfaNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_AlfaError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.ZNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_ZError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.ZLargerZbiztError:
                    {
                        errorText = lorleToLang.FCPM_Err_ZbiztError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.APNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_ApError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.RoundingradiusNoInputted:
                    {
                        errorText = lorleToLang.FCPM_Err_RoundingradiusError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.ContourLargeElementError:
                    {
                        errorText = lorleToLang.FCPM_Err_ContLargeElement;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.HelicalPathError:
                    {
                        errorText = lorleToLang.FCPM_Err_PathLargeHelicalradius;
                        break;
                    }
                // The ten numbered codes again share the internal calculation text.
                case RALNERIO.Errors.Errorcodes.Error_100:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_101:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_102:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_103:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_104:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_200:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_201:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_202:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_203:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                case RALNERIO.Errors.Errorcodes.Error_204:
                    {
                        errorText = lorleToLang.FCPM_Err_InternalCalculationError;
                        break;
                    }
                // Unlisted values fall back to the unknown-error text, as in GetStepErrText.
                default:
                    {
                        errorText = lorleToLang.FCPM_Err_Unknown;
                        break;
                    }
            }
            return errorText;
        }

        
    }
}
