using System;

namespace RALNERIO
{
    public class FCM_ProgressEvent
    {
        //*****************************************************************
        // THIS DELEGATE REPORT THE PROGRESS OF THE TOOL PATH GENERATION
        // Parameters:  sender          - Called from where
        //              e               - not used
        //              iProgressState  - Generating status
        //*****************************************************************
        public delegate void ProgressStateChanged(object sender, EventArgs e, FCM_Errors.Errorcodes iProgressState);
        /// <summary>
        /// Subscribers are kept in a static event shared by every caller in the process. They are
        /// added and removed only through ProgressEventValue.
        /// </summary>
        private static event ProgressStateChanged RoughProgressEvent;

        public static event ProgressStateChanged ProgressEventValue
        {
            add { RoughProgressEvent += value; }
            remove { RoughProgressEvent -= value; }
        }

        public static void ProgressEventFire(FCM_Errors.Errorcodes progressState)
        {
            // The sender is always null and the EventArgs carry nothing. The state is passed only
            // in the third parameter, and without subscribers nothing happens.
            if (RoughProgressEvent != null) RoughProgressEvent(null, new EventArgs(), progressState);
        }
    }
}
