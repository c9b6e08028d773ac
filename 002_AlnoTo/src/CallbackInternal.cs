/*
 * Routes a native callback to the managed delegate registered for its method ID; the MC_ IDs are
 * the ones Callback passes when handlers are registered. SelectAndCall reads an sParData header at
 * ioData, then unmarshals the payload that follows it into the type the delegate expects and
 * invokes it.
 */
using System.Windows.Forms;
using System;
using static AlnoTo.InterfaceConfig;
using System.Runtime.InteropServices;

namespace AlnoTo
{
    /// <summary>
    /// Callback handler class
    /// </summary>
    class CallbackInternal
    {
        #region declaration
        // Methods declaration
       public const int ML_ProcessReg = 9901001;
       public const int ML_ProcessUnreg = 9901002;
       public const int MC_MessageListChange = 1000102;
       public const int MC_MsgToScreenTest = 1000103;
        #endregion

        /// <summary>
        /// Interface class for the select and call mechanism
        /// </summary>
        public static bool SelectAndCall(uint iMethodID, IntPtr ioData, Delegate iFunction)
        {
            // The header is used here only for its marshalled size, which gives the offset of the
            // payload.
            sParData ParData = (sParData)Marshal.PtrToStructure(ioData, typeof(sParData));

            switch (iMethodID)
            {
				case MC_MessageListChange:
				{
					// A message-list change carries a single 32-bit message count right after the
					// header.
					Int32 NumbOfMessages = System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)(ioData.ToInt64() + Marshal.SizeOf(ParData)));
					((Callback.tMessageListChange)iFunction)(NumbOfMessages);
					return true;
				}
			
				case MC_MsgToScreenTest:
				{
					// The payload is unmarshalled as a tMessage, whose string field spans StrSize
					// + 1 characters.
					Callback.tMessage Message = (Callback.tMessage)Marshal.PtrToStructure((IntPtr)(ioData.ToInt64() + Marshal.SizeOf(ParData)), typeof(Callback.tMessage));
					((Callback.tMsgToScreenTest)iFunction)(ref Message);
					return true;
				}    
				default:
					// Unknown IDs return false without invoking iFunction.
					return false;
            }
        }
    }
}
