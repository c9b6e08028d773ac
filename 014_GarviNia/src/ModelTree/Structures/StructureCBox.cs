/*
 * Wraps an eStructure value as a selectable list entry. Its ToString gives the label that is
 * shown, and PropertyChanged lets bindings follow IsSelected.
 */
using System.ComponentModel;

namespace GarviNia.ModelTree.Structures
{
    public enum eStructure { None, ServoAxis, PLCAxis }
    public class StructureCBox : INotifyPropertyChanged
    {
        public eStructure Type { get; private set; } = eStructure.None;

        public event PropertyChangedEventHandler PropertyChanged;
        //specifying which value changed in element
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool _isSelected = false;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                // Raised on every assignment, even when the value has not changed.
                OnPropertyChanged("IsSelected");
            }
        }

        public StructureCBox(eStructure iType)
        {
            Type = iType;
        }

        public override string ToString()
        {
            return GetString();
        }

        private string GetString()
        {
            switch (Type)
            {
                case eStructure.None: return "None";
                case eStructure.ServoAxis: return "Servo axis";
                case eStructure.PLCAxis: return "PLC axis";
                // Reached only for values outside the three declared members, for example a cast
                // integer such as (eStructure)5.
                default: return "Error";
            }
        }
    }
}
