/*
 * A bindable holder for a wizard step's label and progress state, stored as
 * IMenuItem.ProgressStatus and listed by PathProgressState.
 */
using System.Windows;

namespace GarviNia.ModelTree.ItemManipulationWizard
{

    class ProgressData : DependencyObject
    {
        /// <summary>
        /// The metadata defaults (Unknown, empty text) are overwritten by the constructor, whose
        /// status defaults to Inactive.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(eProgressState), typeof(ProgressData), new PropertyMetadata(eProgressState.Unknown));  //Status
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ProgressData), new PropertyMetadata(""));   //Text

        #region Construct
        public ProgressData(string iText, eProgressState iStatus = eProgressState.Inactive)
        {
            Text = iText;
            Status = iStatus;
        }
        #endregion

        #region Properties
        public eProgressState Status {
            get { return (eProgressState)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion
    }
}
