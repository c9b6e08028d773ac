/*
 * Holds a three-axis offset (X, Y, Z) behind text boxes and reports it to subscribers when the
 * user presses Return in one of them. A checkbox switches between one shared offset and separate
 * values per axis. In shared mode, AllTBoxEnabled is false and the X value is copied into Y and Z
 * before the OffsetChanged event fires. A text box writes its text to the bound property only on
 * Return, and on losing focus its text is read back from the property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for CollisionView.xaml
    /// </summary>
    public partial class CollisionView : UserControl, IEditorControl
    {

        #region Properties
        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(Double), typeof(CollisionView), new PropertyMetadata(12.0));

        public static readonly DependencyProperty OffsetXProperty =
            DependencyProperty.Register("OffsetX", typeof(Double), typeof(CollisionView), new PropertyMetadata(0.0));

        public static readonly DependencyProperty OffsetYProperty =
            DependencyProperty.Register("OffsetY", typeof(Double), typeof(CollisionView), new PropertyMetadata(0.0));

        public static readonly DependencyProperty OffsetZProperty =
            DependencyProperty.Register("OffsetZ", typeof(Double), typeof(CollisionView), new PropertyMetadata(0.0));

        /// <summary>
        /// Starts true so the control opens in shared-offset mode, matching AllTBoxEnabled starting
        /// false below.
        /// </summary>
        public static readonly DependencyProperty EquivalOffsetProperty =
            DependencyProperty.Register("EquivalOffset", typeof(Boolean), typeof(CollisionView), new PropertyMetadata(true));

        /// <summary>
        /// Kept as the inverse of EquivalOffset by CheckBox_CheckChanged; when false, Y and Z are
        /// overwritten from X on every Return.
        /// </summary>
        public static readonly DependencyProperty AllTBoxEnabledProperty =
            DependencyProperty.Register("AllTBoxEnabled", typeof(Boolean), typeof(CollisionView), new PropertyMetadata(false));


        public Double FontSizeM
        {
            get { return (Double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public Double OffsetX
        {
            get { return (Double)GetValue(OffsetXProperty); }
            set { SetValue(OffsetXProperty, value); }
        }

        public Double OffsetY
        {
            get { return (Double)GetValue(OffsetYProperty); }
            set { SetValue(OffsetYProperty, value); }
        }

        public Double OffsetZ
        {
            get { return (Double)GetValue(OffsetZProperty); }
            set { SetValue(OffsetZProperty, value); }
        }

        public Boolean EquivalOffset
        {
            get { return (Boolean)GetValue(EquivalOffsetProperty); }
            set { SetValue(EquivalOffsetProperty, value); }
        }

        public Boolean AllTBoxEnabled
        {
            get { return (Boolean)GetValue(AllTBoxEnabledProperty); }
            set { SetValue(AllTBoxEnabledProperty, value); }
        }

        #endregion
        #region Events
        /// <summary>
        /// Receives a new three-element array in the order X, Y, Z.
        /// </summary>
        public delegate void tOffsetChanged(Double[] offset);

        private tOffsetChanged eOffsetChanged;

        public event tOffsetChanged OffsetChanged
        {
            add { eOffsetChanged += value; }
            remove { eOffsetChanged -= value; }
        }



        #endregion

        public CollisionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Return commits; other keys pass through untouched. Example in shared mode: typing
        /// 2.5 into the X box and pressing Return sets Y and Z to 2.5 and fires OffsetChanged with
        /// {2.5, 2.5, 2.5}.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox tB = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;

                BindingExpression binding = BindingOperations.GetBindingExpression(tB, prop);
                // A text box without a binding skips the write-back, and the event still fires
                // with the current property values.
                if (binding != null) { binding.UpdateSource(); }

                if (!AllTBoxEnabled)
                {
                    OffsetY = OffsetX;
                    OffsetZ = OffsetX;
                }

                // Fires after the copy so subscribers see the final values, not the ones from
                // before the shared-mode adjustment.
                EventOffsetChangedFire(new Double[]{OffsetX,OffsetY,OffsetZ});
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tB = (TextBox)sender;
            DependencyProperty prop = TextBox.TextProperty;

            BindingExpression binding = BindingOperations.GetBindingExpression(tB, prop);
            // Refreshes the box from the bound property, so the displayed text matches the value
            // the control holds.
            if (binding != null) { binding.UpdateTarget(); }
        }

        private void CheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            // After this handler, AllTBoxEnabled is the negation of EquivalOffset, whichever box
            // state triggered it.
            EquivalOffset = chkBox.IsChecked.Value;
            AllTBoxEnabled = !EquivalOffset;
        }

        private void EventOffsetChangedFire(Double[] offset)
        {
            // With no subscribers nothing happens; the offset values stay stored in the
            // properties.
            if (eOffsetChanged != null) { eOffsetChanged(offset); }
        }

    }
}
