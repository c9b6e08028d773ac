/*
 * Carries a wizard step's request to its host: either an operation with optional data, or a
 * ChangeEnabled request that sets the Next and Back buttons.
 */
using System;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    internal class OpEventArgs : EventArgs
    {
        public eOperation OpType { get; private set; } = eOperation.None;
        public object Data { get; private set; } = null;
        public int SenderID { get; private set; } = -1;

        /// <summary>
        /// Public fields that default to true, so the operation constructor always leaves both
        /// buttons enabled.
        /// </summary>
        public bool NextEnabled = true;
        public bool BackEnabled = true;

        /// <summary>
        /// Data is optional; it defaults to null, as the ExternalMenuItem calls use.
        /// </summary>
        public OpEventArgs(int id, eOperation iType, object iData = null)
        {
            SenderID = id;
            OpType = iType;
            Data = iData;
        }
        public OpEventArgs(int id, bool nextEn, bool backEn)
        {
            SenderID = id;
            // The type is fixed to ChangeEnabled, so a handler reads the button flags only for
            // this kind of request.
            OpType = eOperation.ChangeEnabled;
            Data = null;
            NextEnabled = nextEn;
            BackEnabled = backEn;
        }
    }
}
