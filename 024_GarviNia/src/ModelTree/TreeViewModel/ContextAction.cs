/*
 * Pairs a menu label with an EditorBindingCMD wrapping a parameterless Action; Visible and Enabled
 * both start false.
 */
using System;

using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.TreeViewModel
{
    public class ContextAction
    {
        /// <summary>
        /// Hidden by default 
        /// </summary>
        public bool Visible { get; set; } = false; 
        /// <summary>
        /// Disabled by default
        /// </summary>
        public bool Enabled { get; set; } = false;

        public string Name { get; private set; }
        public EditorBindingCMD Cmd { get; private set; }
        public ContextAction(string iName, Action iCmd)
        {
            Name = iName;
            // The Action is passed on without a null check; a separator entry supplies null.
            Cmd = new EditorBindingCMD(iCmd);
        }
    }
}
