/*
 * Builds a list of slider rows for axis joints and reads their values back. Load takes a set of
 * scene IDs and the joints, and makes one SliderData per matching rotational or translational
 * joint, in ID order. GetAxesSliderValues returns those rows' values as floats in the same order.
 * Each SliderData keeps its joint, and changing its Minimum or Maximum writes a new limits pair
 * back to that joint. The per-row buttons switch a row between its slider view and its settings
 * view.
 */
using GLVisualizerNET;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for AxesSliders.xaml
    /// </summary>
    public partial class AxesSliders : UserControl, INotifyPropertyChanged, IEditorControl
    {
        /// <summary>
        /// Runs before InitializeComponent so that bindings made there attach to this instance's
        /// own list. SetCurrentValue leaves any binding on SliderList in place.
        /// </summary>
        public AxesSliders()
        {
            this.SetCurrentValue(SliderListProperty, new ObservableCollection<SliderData>());
            InitializeComponent();
        }

        // EventHandler            
        public event PropertyChangedEventHandler PropertyChanged;


        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ObservableCollection<SliderData> SliderList
        {
            get { return (ObservableCollection<SliderData>)GetValue(SliderListProperty); }
            set { SetValue(SliderListProperty, value); }
        }

        /// <summary>
        /// The default collection in the metadata is shared by all instances, so each AxesSliders
        /// sets its own in the constructor; Load clears and refills it.
        /// </summary>
        public static readonly DependencyProperty SliderListProperty =
            DependencyProperty.Register("SliderList", typeof(ObservableCollection<SliderData>),
                typeof(AxesSliders), new PropertyMetadata(new ObservableCollection<SliderData>(), OnSliderListPropertyChanged));

        private static void OnSliderListPropertyChanged(DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            AxesSliders control = source as AxesSliders;
            ObservableCollection<SliderData> tile = (ObservableCollection<SliderData>)e.NewValue;

            control.SliderList = tile;
        }


        // Внутренние размеры:
        // отражающий размер блока со слайдерами без закрытия формы
        public static readonly DependencyProperty SliderWidthProperty =
            DependencyProperty.Register("SliderWidth", typeof(double), typeof(AxesSliders), new PropertyMetadata((double)0));
        public static readonly DependencyProperty SettingsWidthProperty =
            DependencyProperty.Register("SettingsWidth", typeof(double), typeof(AxesSliders), new PropertyMetadata((double)0));
        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(double), typeof(AxesSliders), new PropertyMetadata((double)12.0));

        /// <summary>
        /// Keeps both inner widths tied to the control's width. At 400 wide, SliderWidth becomes
        /// 215 and SettingsWidth becomes 385. Nothing clamps them, so a width under 185 gives a
        /// negative SliderWidth.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            this.SliderWidth = sizeInfo.NewSize.Width - 185;
            this.SettingsWidth = sizeInfo.NewSize.Width - 15;
        }

        public double SliderWidth
        {
            get { return (double)GetValue(SliderWidthProperty); }
            set { SetValue(SliderWidthProperty, value); }
        }

        public double SettingsWidth
        {
            get { return (double)GetValue(SettingsWidthProperty); }
            set { SetValue(SettingsWidthProperty, value); }
        }

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        // Загрузка осей

        public void Load(int[] iAxisIDs, AXIS_JOINT_NET[] iAxes)
        {
            // Rebuilds the list from scratch on each call. For each ID in order, the first joint
            // whose JOINT_SCENE_ID matches is taken. An ID with no match adds no row, and neither
            // does a joint that is neither rotational nor translational, so row indexes need not
            // match positions in iAxisIDs. For example, IDs {5, 7, 9} where 7 has no joint give
            // rows for 5 and 9 only. A repeated ID adds a second row for the same joint.
            SliderList.Clear();
            int i = 0;
            IEnumerable<AXIS_JOINT_NET> fs;
            for (; i < iAxisIDs.Length; i++)
            {
                // The query is lazy: Count and First each run it over iAxes, and the lambda reads
                // i at that moment, which is still this iteration's value.
                fs = iAxes.Where(ax => ax.JOINT_SCENE_ID == iAxisIDs[i]);
                if (fs.Count() > 0)
                {
                    AXIS_JOINT_NET axis = fs.First();
                    if (axis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Rotational ||
                       axis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Translational)
                        SliderList.Add(new SliderData(axis));
                }
            } // end for
            // Makes the list box re-read its items and lay them out now, so the new rows are in
            // place when Load returns.
            SlidersListBox.Items.Refresh();
            SlidersListBox.UpdateLayout();
        }

        /// <summary>
        /// Values come out in row order, which is the order Load built, and are narrowed from
        /// double to float.
        /// </summary>
        public List<float> GetAxesSliderValues()
        {
            List<float> values = new List<float>();
            for (int i = 0; i < SliderList.Count; i++) values.Add((float)SliderList[i].Value);

            return values;
        }

        /// <summary>
        /// Enter commits the typed text to the row's Value. Dots are first replaced by the current
        /// culture's decimal separator, so in a culture that uses a comma, "12.5" becomes "12,5"
        /// and parses as 12.5. Text that does not parse leaves Value unchanged. The text box's
        /// DataContext must be a SliderData.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                double dValue = 0;
                string sDataText = ((TextBox)sender).Text.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                if (double.TryParse(sDataText, out dValue)) ((SliderData)(((TextBox)sender).DataContext)).Value = dValue;
            }
        }

        /// <summary>
        /// Switches this row to its settings view; the button's DataContext is the row's
        /// SliderData.
        /// </summary>
        private void OpenSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            ((SliderData)(((Button)sender).DataContext)).EditAxisProps = true;
        }

        /// <summary>
        /// Switches the row back to its slider view.
        /// </summary>
        private void ReturnSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            ((SliderData)(((Button)sender).DataContext)).EditAxisProps = false;
        }

        /// <summary>
        /// Marks touch-down as handled so the routed touch event does not go on to the slider's
        /// ancestors.
        /// </summary>
        private void Slider_TouchDown(object sender, TouchEventArgs e)
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Привязки для данных слайдера
    /// Must inherit from DependencyObject
    /// Implement the properties as DependencyProperty objects.
    /// </summary>
    public class SliderData : DependencyObject
    {

        /// <summary>
        /// This is a plain field, not a dependency property; the EditAxisProps setter is what makes
        /// a change reach bindings.
        /// </summary>
        private bool fEditAxisProps = false;
        public bool EditAxisProps
        {
            get { return fEditAxisProps; }
            set
            {
                // SliderView and SettingsView compute their results from this flag, but bindings
                // follow their registered properties. Storing the computed values there on each
                // set is what makes the two views swap.
                fEditAxisProps = value;
                SetValue(SliderViewProperty, this.SliderView);
                SetValue(SettingsViewProperty, this.SettingsView);
            }
        }

        /// <summary>
        /// This is null when the parameterless constructor is used; the limit callbacks then leave
        /// every joint untouched.
        /// </summary>
        private AXIS_JOINT_NET Axis;

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string),
                typeof(SliderData), new PropertyMetadata(""));

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double),
                typeof(SliderData), new PropertyMetadata((double)(0)));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double),
                typeof(SliderData), new PropertyMetadata((double)(0), OnMinimumPropertyChanged));
        /// <summary>
        /// Writes the new lower limit back to the joint as a fresh two-element array and keeps the
        /// joint's current upper limit. Any joint that is not rotational is treated as
        /// translational, which holds for the rows Load creates. The callback fires only when the
        /// value changes, so setting 0 over the default 0 writes nothing.
        /// </summary>
        private static void OnMinimumPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SliderData SD = source as SliderData;
            if (SD.Axis != null)
            {
                double min = (double)e.NewValue;
                if (SD.Axis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Rotational)
                    ((AXIS_ROTATIONAL_NET)SD.Axis).JOINT_LIMITS = new double[2] { min, ((AXIS_ROTATIONAL_NET)SD.Axis).JOINT_LIMITS[1] };
                else
                    ((AXIS_TRANSLATIONAL_NET)SD.Axis).JOINT_LIMITS = new double[2] { min, ((AXIS_TRANSLATIONAL_NET)SD.Axis).JOINT_LIMITS[1] };
            }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double),
                typeof(SliderData), new PropertyMetadata((double)(0), OnMaximumPropertyChanged));

        /// <summary>
        /// Works like the minimum callback: it replaces the upper limit and keeps the joint's
        /// current lower limit.
        /// </summary>
        private static void OnMaximumPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SliderData SD = source as SliderData;
            if (SD.Axis != null)
            {
                double max = (double)e.NewValue;
                if (SD.Axis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Rotational)
                    ((AXIS_ROTATIONAL_NET)SD.Axis).JOINT_LIMITS = new double[2] { ((AXIS_ROTATIONAL_NET)SD.Axis).JOINT_LIMITS[0], max };
                else
                    ((AXIS_TRANSLATIONAL_NET)SD.Axis).JOINT_LIMITS = new double[2] { ((AXIS_TRANSLATIONAL_NET)SD.Axis).JOINT_LIMITS[0], max };
            }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public static readonly DependencyProperty SliderViewProperty =
            DependencyProperty.Register("SliderView", typeof(Visibility),
                typeof(SliderData), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Visible unless the row is in settings mode; SettingsView is the exact opposite.
        /// </summary>
        public Visibility SliderView
        { get { return EditAxisProps ? Visibility.Collapsed : Visibility.Visible; } }

        public static readonly DependencyProperty SettingsViewProperty =
           DependencyProperty.Register("SettingsView", typeof(Visibility),
               typeof(SliderData), new PropertyMetadata(Visibility.Collapsed));
        public Visibility SettingsView
        { get { return EditAxisProps ? Visibility.Visible : Visibility.Collapsed; } }

        public SliderData() { }
        /// <summary>
        /// Copies the label, value and limits from the joint. Axis is assigned first, so the
        /// Minimum and Maximum assignments below already pass through their callbacks to this
        /// joint. Value is only copied in and never written back to the joint.
        /// </summary>
        public SliderData(AXIS_JOINT_NET iAxis)
        {
            Axis = iAxis;
            if (Axis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Rotational)
            {
                Name = ((AXIS_ROTATIONAL_NET)Axis).JOINT_LABEL;
                Value = ((AXIS_ROTATIONAL_NET)Axis).JOINT_VALUE;
                if (((AXIS_ROTATIONAL_NET)Axis).JOINT_LIMITS[0] == 0 &&
                    ((AXIS_ROTATIONAL_NET)Axis).JOINT_LIMITS[1] == 0)
                {
                    Minimum = -360;
                    Maximum = 360;
                }
                Minimum = ((AXIS_ROTATIONAL_NET)Axis).JOINT_LIMITS[0];
                Maximum = ((AXIS_ROTATIONAL_NET)Axis).JOINT_LIMITS[1];
            }
            else if (Axis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Translational)
            {
                Name = ((AXIS_TRANSLATIONAL_NET)Axis).JOINT_LABEL;
                Value = ((AXIS_TRANSLATIONAL_NET)Axis).JOINT_VALUE;
                // A translational joint with both limits at 0 gets the range -4600 to 4600. Each
                // of these assignments also runs its callback, which gives the joint a new limits
                // array built from the new bound and the joint's other current limit.
                if (((AXIS_TRANSLATIONAL_NET)Axis).JOINT_LIMITS[0] == 0 &&
                    ((AXIS_TRANSLATIONAL_NET)Axis).JOINT_LIMITS[1] == 0)
                {
                    Minimum = -4600;
                    Maximum = 4600;
                }
                else
                {
                    Minimum = ((AXIS_TRANSLATIONAL_NET)Axis).JOINT_LIMITS[0]; ;
                    Maximum = ((AXIS_TRANSLATIONAL_NET)Axis).JOINT_LIMITS[1]; ;
                }
            }
        }
    }
}
