/*
 * Translates the lowercase tool-type keys for milling, drilling, probing and turning tools into
 * the captions held by lorleToLang. It rewrites the caller's string through a ref parameter
 * instead of returning a value.
 */
namespace SELRADOR.MachinePostProc
{
    class ToolTypes
    {
        /// <summary>
        /// Replaces the key in place with its caption from lorleToLang. An empty key and "notdefined"
        /// both give the not-defined caption. Matching is case-sensitive, and an unknown key is
        /// left as it is.
        /// </summary>
        public void GetToolType(ref string toolType)
        {
            // A null key matches none of these labels and, with no default branch, stays null.
            // Because the variable is overwritten, calling the method a second time passes a
            // caption back in as a key, which matches no case unless the caption equals one of
            // these keys.
            switch (toolType)
            {
                // Both the empty string and notdefined land here, so the resulting caption cannot
                // show which of the two the caller had.
                case "":
                case "notdefined":
                    toolType = lorleToLang.TT_NotDefined;
                    break;
                case "endmill":
                    toolType = lorleToLang.TT_EndMill;
                    break;
                case "ballnose":
                    toolType = lorleToLang.TT_Ballnose;
                    break;
                case "drill":
                    toolType = lorleToLang.TT_Drill;
                    break;
                case "drilltap":
                    toolType = lorleToLang.TT_Drilltap;
                    break;
                case "tapermill":
                    toolType = lorleToLang.TT_TaperMill;
                    break;
                case "tslot":
                    toolType = lorleToLang.TT_TSlot;
                    break;
                case "lollipop":
                    toolType = lorleToLang.TT_Lollipop;
                    break;
                case "probe":
                    toolType = lorleToLang.TT_Probe;
                    break;
                case "cornerrounder":
                    toolType = lorleToLang.TT_CornerRounder;
                    break;
                case "threadmill":
                    toolType = lorleToLang.TT_Threadmill;
                    break;
                case "facemill":
                    toolType = lorleToLang.TT_Facemill;
                    break;
                // The keys from here on are for turning, grooving, parting and threading tools;
                // the inner variants have their own keys and captions.
                case "turn":
                    toolType = lorleToLang.TT_Turn;
                    break;
                case "turninner":
                    toolType = lorleToLang.TT_TurnInner;
                    break;
                case "groove":
                    toolType = lorleToLang.TT_Groove;
                    break;
                case "grooveinner":
                    toolType = lorleToLang.TT_GrooveInner;
                    break;
                case "parting":
                    toolType = lorleToLang.TT_Parting;
                    break;
                case "thread":
                    toolType = lorleToLang.TT_Thread;
                    break;
                case "threadinner":
                    toolType = lorleToLang.TT_ThreadInner;
                    break;
            }
        }
    }
}
