/*
 * Converts a macro name into a LORLETO call string: the "Macro_" text is dropped, underscores
 * become backslashes, and the result is wrapped in angle brackets with a .NCT suffix.
 */
using System;

namespace SELRADOR.Macro
{
    public class MacroNameConv
    {
       
        private const string nctAttrib = ".NCT";

        public string OldName { get; private set; }
        public string NewName { get; private set; }
      
        /// <summary>
        /// Example: "Macro_Turn_Rough" becomes "LORLETO &lt;Turn\Rough.NCT&gt;". A null new name
        /// throws here.
        /// </summary>
        public MacroNameConv(string iOldName, string iNewName) 
        {
            OldName = iOldName;
            if (iNewName.StartsWith("Macro_"))
            {
                // Replace removes every occurrence of "Macro_", not only the leading one.
                iNewName = iNewName.Replace("Macro_", "");
            }
           
            NewName = "LORLETO <" + iNewName.Replace('_', '\\') + ".NCT>";
        }
    }
}
