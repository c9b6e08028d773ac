/*
 * Holds the state of a progress bar, a caption, a step and a current value, and announces each
 * change through its own event. Every setter stores the value first and then raises the matching
 * event with it. Show raises a separate event that carries no value. An event with no handler is
 * skipped, so the properties are updated either way. SetUpOperationListFromFile uses it in this
 * order: caption, step, show, then the current value after each finished operation.
 */
using System;
using TelmeDor;

namespace SELRADOR
{
    namespace MainCtrls
    {
        public class lorleToProgressBarData
        {
            public delegate void ShowProgressBar(object sender, EventArgs e);
            public delegate void CurrentChanged(object sender, EventArgs e, int currentVal);
            public delegate void StepChanged(object sender, EventArgs e, int stepVal);
            public delegate void CaptionBarTextChanged(object sender, EventArgs e, string CaptionBText);

            #region Data

            private ShowProgressBar _ShowProgressBar;
            private CurrentChanged _CurrentChanged;
            private StepChanged _StepChanged;
            private CaptionBarTextChanged _CaptionBarTextChanged;

            /// <summary>
            /// As set during file loading, Step holds the total line count rather than an
            /// increment, and CurrentValue holds a line index.
            /// </summary>
            public int Step { get; private set; }
            public int CurrentValue { get; private set; }
            public string CaptionBarText { get; private set; }
            #endregion

            #region Events

            #region public void ShowProgressBarEvent
            /// <summary>
            /// Raises the show event every time it is called; no state records that the bar is
            /// already shown.
            /// </summary>
            public void Show()
            {
                ShowProgressBarEventFire();
            }
            #endregion

            /// <summary>
            /// The value is stored even when no listener is attached, so a handler attached later
            /// can still read CurrentValue.
            /// </summary>
            public void SetCurrentValue(int currentVal)
            {
                CurrentValue = currentVal;
                CurrentChangedEventFire();
            }
            public void SetStep(int iStepVal)
            {
                Step = iStepVal;
                StepChangedEventFire();
            }
            public void SetCaptionBarText(string captionBarText)
            {
                CaptionBarText = captionBarText;
                CaptionBarTextChangedEventFire();
            }

            #region public event ShowProgressBarValue

            public event ShowProgressBar ShowProgressBarValue
            {
                add
                {
                    _ShowProgressBar += value;
                }
                remove
                {
                    _ShowProgressBar -= value;
                }
            }

            /// <summary>
            /// Looks only at the show handler; handlers on the other three events are not
            /// considered.
            /// </summary>
            public bool ProgressBarConnected()
            {
                if (_ShowProgressBar != null)
                    return true;
                return false;
            }
            /// <summary>
            /// Target of the show delegate. With several handlers it is that of the last one added,
            /// and for a static handler it is null. With no handler the field itself is null, so
            /// ProgressBarConnected should be true before this is called.
            /// </summary>
            public object ConnectedObject()
            {
                return _ShowProgressBar.Target;
            }
            #endregion

            #region private void ShowProgressBar Event
            /// <summary>
            /// Each Fire method tests its delegate for null before calling it, so raising an event
            /// with no listeners does nothing.
            /// </summary>
            private void ShowProgressBarEventFire()
            {
                if (_ShowProgressBar != null)
                {
                    _ShowProgressBar(this, new EventArgs());
                }
            }
            #endregion

            #region public event CurrentChangedValue
            public event CurrentChanged CurrentChangedValue
            {
                add
                {
                    _CurrentChanged += value;
                }
                remove
                {
                    _CurrentChanged -= value;
                }
            }
            #endregion

            #region private void CurrentChanged Event
            private void CurrentChangedEventFire()
            {
                if (_CurrentChanged != null)
                {
                    _CurrentChanged(this, new EventArgs(), CurrentValue);
                }
            }
            #endregion

            #region public event StepChangedValue
            public event StepChanged StepChangedValue
            {
                add
                {
                    _StepChanged += value;
                }
                remove
                {
                    _StepChanged -= value;
                }
            }
            #endregion

            #region private void StepChanged Event
            private void StepChangedEventFire()
            {
                if (_StepChanged != null)
                {
                    _StepChanged(this, new EventArgs(), Step);
                }
            }
            #endregion

            #region public event CaptionBarTextChangedValue
            public event CaptionBarTextChanged CaptionBarTextChangedValue
            {
                add
                {
                    _CaptionBarTextChanged += value;
                }
                remove
                {
                    _CaptionBarTextChanged -= value;
                }
            }
            #endregion

            #region private void CaptionBarTextChanged Event
            private void CaptionBarTextChangedEventFire()
            {
                if (_CaptionBarTextChanged != null)
                {
                    _CaptionBarTextChanged(this, new EventArgs(), CaptionBarText);
                }
            }
            #endregion

            #endregion

        }
    }
}
