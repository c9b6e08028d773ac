/*
 * Sends progress codes through one static event, so subscribers need no instance; firing passes a
 * null sender and a fresh EventArgs.
 */
using System;


namespace RALNERIO {
  
  public class ProgressEvent {
    public delegate void ProgressStateChanged(object sender,
    EventArgs e, Errors.Errorcodes iProgressState);
    static event ProgressStateChanged RoughProgressEvent;
    public static event ProgressStateChanged ProgressEventValue {
      add {
        RoughProgressEvent += value;
      }

      remove {
        RoughProgressEvent -= value;
      }
    }

    public static void ProgressEventFire(Errors.Errorcodes progressState) {
      // Without subscribers the backing event is null, so firing does nothing.
      if (RoughProgressEvent != null)
        RoughProgressEvent(null, new EventArgs(), progressState);
    }
  };
}
