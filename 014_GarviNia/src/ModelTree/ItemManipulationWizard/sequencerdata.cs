/*
 * Wraps a ButtonData as a selectable sequence entry. Child, IsSelected, Visible and Data read
 * through to the wrapped button, falling back to null, false or Collapsed when no button is set.
 * SetState enables or disables the button for each sequence state and records the state, raising
 * PropertyChanged for State.
 */
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;
using MachiningPath.EditorPath;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    class SequencerData : ISelectable, INotifyPropertyChanged
    {
        ButtonData _btn = null;
        eSeqState _state = eSeqState.Unknown;

        public object Child { get { return (Btn != null ? Btn.Child : null); } }
        public bool IsSelected { get { return (Btn != null ? Btn.IsSelected : false); } set { if (Btn != null) Btn.IsSelected = value; } }
        public Visibility Visible { get { return (Btn != null ? Btn.Visible : Visibility.Collapsed); } set { if (Btn != null) Btn.Visible = value; } }
        public DataObject Data { get { return (Btn != null ? Btn.Data : null); } }       
        public ButtonData Btn { get { return _btn; } set { _btn = value; OnPropertyChanged("Btn"); } }
        public eSeqState State { get { return _state; } set { _state = value; OnPropertyChanged("State"); } }
       

        /// <summary>
        /// Stores the sequence in the button's DataObject with typeof(ePath) as the format, so it
        /// can be read back with GetData(typeof(ePath)). A null button, or a button without Data,
        /// makes this line throw NullReferenceException.
        /// </summary>
        public SequencerData(ButtonData iBtn, ePath iSequence)
        {
            Btn = iBtn;
            State = eSeqState.Unknown;
            Data.SetData(typeof(ePath), iSequence);
        }
        /// <summary>
        /// Btn must be set. Unknown and Locked disable the button, and Available, Open and
        /// Completed enable it. Any other value leaves Enabled as it is, though State still
        /// changes.
        /// </summary>
        public void SetState(eSeqState newState)
        {
            switch (newState)
            {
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
        /// <summary>
        /// The explicit conversion wraps a button with ePath.None as its sequence.
        /// </summary>
        public static explicit operator SequencerData(ButtonData btn)
        {
            return new SequencerData(btn, ePath.None);
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }   
}
