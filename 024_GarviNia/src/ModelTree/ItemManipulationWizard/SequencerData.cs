/*
 * Pairs a ButtonData with a sequence state and the ePath it edits. SetState keeps the button's
 * Enabled flag in step with the state: Available, Open and Completed enable it, and Unknown and
 * Locked disable it. The explicit cast wraps a bare button with ePath.None.
 */
using System.Windows;

namespace GarviNia.ModelTree.ItemManipulationWizard
{

    class SequencerData : DependencyObject
    {
        public static readonly DependencyProperty BtnProperty = DependencyProperty.Register("Btn", typeof(ButtonData), typeof(SequencerData));      //Button class
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(eSeqState), typeof(SequencerData), new PropertyMetadata(eSeqState.Unknown));   //Status

        #region Construct
        /// <summary>
        /// State is assigned directly rather than through SetState, so the button's Enabled flag is
        /// left as passed in.
        /// </summary>
        public SequencerData(ButtonData iBtn, ePath iSequence)
        {
            Btn = iBtn;
            State = eSeqState.Unknown;
            EditedPath = iSequence;
        }
        #endregion

        #region Properties
        public ButtonData Btn {
            get { return (ButtonData)GetValue(BtnProperty); }
            set { SetValue(BtnProperty, value); }
        }
        public eSeqState State {
            get { return (eSeqState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }
        /// <summary>
        /// This is set only by the constructor and raises no change notification.
        /// </summary>
        public ePath EditedPath { get; private set; } = ePath.None;
        #endregion

        #region Methods
        /// <summary>
        /// Btn must be non-null for the five listed states. Any other value leaves Enabled alone
        /// but is still stored.
        /// </summary>
        public void SetState(eSeqState newState) {
            switch (newState) {
                case eSeqState.Unknown:
                    Btn.Enabled = false;
                    break;
                case eSeqState.Available:
                    Btn.Enabled = true;
                    break;
                case eSeqState.Open:
                    Btn.Enabled = true;
                    break;
                case eSeqState.Locked:
                    Btn.Enabled = false;
                    break;
                case eSeqState.Completed:
                    Btn.Enabled = true;
                    break;
                default:
                    break;
            }
            State = newState;
        }
        #endregion

        #region Cast
        /// <summary>
        /// Converting a button this way gives Unknown state and no edited path.
        /// </summary>
        public static explicit operator SequencerData(ButtonData btn) => new SequencerData(btn, ePath.None);
        #endregion
    }
}
