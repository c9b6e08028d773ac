/*
 * Shows one slider per sliding or rotating joint of the model being viewed and lets the user read,
 * set and re-limit joint values. Load builds the SliderData list from joint IDs and joint objects,
 * and the XAML list box shows that list. GetAxesSliderValues and SetAxesSliderValues move values
 * in and out by list position, so both depend on the order Load produced. Each SliderData copies a
 * joint's label, value and limits into dependency properties for binding, and its EditAxisProps
 * flag switches a row between slider and settings view. Init must run before a limit box commits
 * with Return, since that handler sends new limits through the stored editor methods.
 */
using GLVisualizerNET;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Windows.Data;
using System.Collections.Concurrent;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Command;


namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for AxesSliders.xaml
    /// </summary>
    public partial class AxesSliders : UserControl, INotifyPropertyChanged, IEditorControl
    {
        #region CLASS VAR DECLERATION
        /// <summary>
        /// Editor callbacks stored by Init; null until then, and TextBox_KeyDown_MinMax reads it to
        /// send limit changes.
        /// </summary>
        EditorMethods fMethods;
        #endregion CLASS VAR DECLERATION

        #region DEPENDENCY PROPERTIES
        /// <summary>
        /// The collection given as the metadata default is one object shared by every instance that
        /// never sets its own value; the constructor replaces it per control.
        /// </summary>
        public static readonly DependencyProperty SliderListProperty = 
            DependencyProperty.Register("SliderList", typeof(ObservableCollection<SliderData>), typeof(AxesSliders), new PropertyMetadata(new ObservableCollection<SliderData>(), new PropertyChangedCallback(OnSliderListPropertyChanged)));
        /// <summary>
        /// SliderWidth and SettingsWidth are written by OnRenderSizeChanged from the control's
        /// current width.
        /// </summary>
        public static readonly DependencyProperty SliderWidthProperty = 
            DependencyProperty.Register("SliderWidth", typeof(double), typeof(AxesSliders), new PropertyMetadata(0.0));
        public static readonly DependencyProperty SettingsWidthProperty = 
            DependencyProperty.Register("SettingsWidth", typeof(double), typeof(AxesSliders), new PropertyMetadata(0.0));
        public static readonly DependencyProperty FontSizeMProperty =
        DependencyProperty.Register("FontSizeM", typeof(double), typeof(AxesSliders), new PropertyMetadata(12.0));
        #endregion DEPENDENCY PROPERTIES

        #region CONSTRUCTOR AND EVENTS
        public AxesSliders()
        {
            // Gives each control its own collection before the XAML loads; without this, all
            // AxesSliders instances would add rows to the single default collection from the
            // metadata. SetCurrentValue changes the value without removing a binding on the
            // property.
            this.SetCurrentValue(SliderListProperty, new ObservableCollection<SliderData>());
            this.InitializeComponent();
        }
        /// <summary>
        /// Basic PropertyChange event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given property
        /// </summary>
        /// <param name="propertyName">Name of the property being changed</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Raises the event only when something has subscribed; with no handler nothing
            // happens.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion CONSTRUCTOR AND EVENTS

        #region DEPENDENCY PROPERTY GET AND SET METHODS
        public ObservableCollection<SliderData> SliderList
        {
            get { return (ObservableCollection<SliderData>)GetValue(SliderListProperty); }
            set { SetValue(SliderListProperty, value); }
        }
        /// <summary>
        /// Runs when SliderList gets a new collection and writes that same collection back through
        /// the CLR setter; setting an equal value raises no further change, so this does not
        /// recurse.
        /// </summary>
        private static void OnSliderListPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            AxesSliders typedSource = source as AxesSliders;
            ObservableCollection<SliderData> newVal = (ObservableCollection<SliderData>)e.NewValue;
            typedSource.SliderList = (ObservableCollection<SliderData>)newVal;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Both widths follow the new render width: at 400 wide, SliderWidth becomes 215 and
            // SettingsWidth 385.
            this.SliderWidth = (sizeInfo.NewSize.Width - 185.0);
            this.SettingsWidth = (sizeInfo.NewSize.Width - 15.0);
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
        #endregion DEPENDENCY PROPERTY GET AND SET METHODS

        #region INTERFACE

        /// <summary>
        /// Post initialization function
        /// </summary>
        public void Init(EditorMethods iMethods)
        {
            // Stores the callbacks used later by TextBox_KeyDown_MinMax; it has to run before any
            // limit edit is committed.
            this.fMethods = iMethods;
        }

        /// <summary>
        /// Loads the axis sliders from the current model being viewed
        /// </summary>
        public void Load(int[] iAxisIDs, AXIS_JOINT_NET[] iAxes)
        {
            // Clears the old rows first, so a repeated load replaces the list instead of appending
            // to it.
            this.SliderList.Clear();
            for (int i = 0; i < iAxisIDs.Length; i++)
            {
                // Finds the joints whose scene ID matches; an ID with no match adds nothing, so
                // the list can be shorter than iAxisIDs while keeping its order.
                var jAx = iAxes.Where(ax => ax.JOINT_SCENE_ID == iAxisIDs[i]);
                if (jAx.Count() > 0)
                {
                    // When several joints share an ID, only the first is used.
                    var jntAx = jAx.First();
                    // Only sliding and rotating joints get a slider; every other joint type is
                    // skipped.
                    if (jntAx.JOINT_TYPE == AXIS_JOINT_TYPE_NET.TYPE_SLIDE || jntAx.JOINT_TYPE == AXIS_JOINT_TYPE_NET.TYPE_ROTATE)
                        this.SliderList.Add(new SliderData(jntAx));
                }
            }
            // Refresh and UpdateLayout make the list box redraw and measure the new rows right
            // away.
            this.SlidersListBox.Items.Refresh();
            this.SlidersListBox.UpdateLayout();
        }

        /// <summary>
        /// Gets the current slider values for the current axes
        /// </summary>
        public List<float> GetAxesSliderValues()
        {
            // Values come out in SliderList order, the order Load built, each narrowed from double
            // to float.
            List<float> jJointValues = new List<float>();
            for (int i = 0; i < SliderList.Count; i++)
                jJointValues.Add((float)SliderList[i].Value);
            return jJointValues;
        }

        /// <summary>
        /// Set the current sliders to the values within the passed vector
        /// is false no change occured
        /// </summary>
        /// <param name="iJointVals">List of slider settings</param>
        public bool SetAxesSliderValues(List<float> iJointVals)
        {
            // Accepts the list only when its length equals the slider count; otherwise it returns
            // false and leaves every slider unchanged. Values map by position, so index 0 sets the
            // first row Load added. Two empty lists return true.
            if (iJointVals.Count == this.SliderList.Count)
            {
                for (int i = 0; i < iJointVals.Count; i++)
                {
                    SliderList[i].Value = iJointVals[i];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Commits a typed joint value on Return by writing straight to the row's SliderData.Value.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                double targetVal = 0.0;
                // Turns '.' into the current culture's decimal separator so a dot always parses:
                // with ',' as separator, '12.5' becomes '12,5' and parses as 12.5.
                string val = ((TextBox)sender).Text.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // A failed parse leaves Value unchanged.
                if (double.TryParse(val, out targetVal))
                    ((SliderData)((TextBox)sender).DataContext).Value = targetVal;
            }
        }

        /// <summary>
        /// Switches the row to its settings view; the EditAxisProps setter updates both visibility
        /// properties.
        /// </summary>
        private void OpenSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            ((SliderData)((Button)sender).DataContext).EditAxisProps = true;
        }

        private void ReturnSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            ((SliderData)((Button)sender).DataContext).EditAxisProps = false;
        }

        /// <summary>
        /// Marking touch-down as handled stops it bubbling on to handlers of parent elements.
        /// </summary>
        private void Slider_TouchDown(object sender, TouchEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// On Return, commits a minimum or maximum edit to the row, then sends both limits for that
        /// axis to the editor.
        /// </summary>
        private void TextBox_KeyDown_MinMax(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var textBox = sender as TextBox;

                BindingExpression bindingExpression = BindingOperations.GetBindingExpression(textBox, TextBox.TextProperty);
                if (bindingExpression != null)
                {
                    // Pushes the text into Minimum or Maximum first, so the limits read below hold
                    // the typed value and not the old one.
                    bindingExpression.UpdateSource();
                    if (textBox.DataContext is SliderData)
                    {
                        var d = textBox.DataContext as SliderData;
                        // Limits go out as a pair, minimum then maximum, whichever box was edited.
                        JointData.JointProps jProps = new 
                            JointData.JointProps() { Limits = new double[2] { d.Minimum, d.Maximum } };
                        // fMethods comes from Init; the joint is addressed by the row's AxisID.
                        this.fMethods.Do.pSetAxisJoint(jProps, d.AxisID);
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Stores UI information for a single joint within the model tree
    /// </summary>
    public class SliderData : DependencyObject
    {
        #region DEPENDENCY PROPERTIES
        /// <summary>
        /// Stores the enabled on the joint checkbox
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SliderData), new PropertyMetadata(true));
        /// <summary>
        /// Label for the current jont being edited
        /// </summary>
        public static readonly DependencyProperty NameProperty =
        DependencyProperty.Register("Name", typeof(string), typeof(SliderData), new PropertyMetadata(""));
        /// <summary>
        /// Value of the current joint
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(double), typeof(SliderData), new PropertyMetadata(0.0));
        /// <summary>
        /// Minimum limits of the current joint
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
        DependencyProperty.Register("Minimum", typeof(double), typeof(SliderData), new PropertyMetadata(0.0));
        /// <summary>
        /// Maximum limits of the current joint
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.Register("Maximum", typeof(double), typeof(SliderData), new PropertyMetadata(0.0));
        /// <summary>
        /// Switches the view of the axis tab on the UI between edit settings and the slider
        /// </summary>
        public static readonly DependencyProperty SliderViewProperty =
        DependencyProperty.Register("SliderView", typeof(Visibility), typeof(SliderData), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Switches the view of the axis tab on the UI between edit settings and the slider
        /// </summary>
        public static readonly DependencyProperty SettingsViewProperty =
        DependencyProperty.Register("SettingsView", typeof(Visibility), typeof(SliderData), new PropertyMetadata(Visibility.Collapsed));
        #endregion DEPENDENCY PROPERTIES

        /// <summary>
        /// Chooses between slider view (false) and settings view (true) for this row.
        /// </summary>
        public bool EditAxisProps
        {
            get {
                return fEditAxisProps;
            }
            set {
                fEditAxisProps = value;
                // fEditAxisProps must be set before SliderView and SettingsView are read, since
                // both getters derive from it; the results are stored in the dependency properties
                // so bindings on them see the change. True gives SliderView Collapsed and
                // SettingsView Visible.
                SetValue(SliderViewProperty, SliderView);
                SetValue(SettingsViewProperty, SettingsView);
            }
        }
        /// <summary>
        /// Starts false, so a new row shows its slider.
        /// </summary>
        bool fEditAxisProps = false;

        #region VARIABLE GET/SET FUNCTIONS
        /// <summary>
        /// Axis ID from the model view
        /// </summary>
        public Int32 AxisID { get; private set; } = -1;

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// Joint name
        /// </summary>
        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Current joint value
        /// </summary>
        public Double Value
        {
            get { return (Double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Minimum limit of the current joint
        /// </summary>
        public Double Minimum
        {
            get { return (Double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Maximum limit of the current joint
        /// </summary>
        public Double Maximum
        {
            get { return (Double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Slider view visibility
        /// </summary>
        public Visibility SliderView
        {
            // Computed from EditAxisProps on each read; this CLR getter raises no change itself,
            // which is why the EditAxisProps setter copies its result into SliderViewProperty.
            get {
                if (EditAxisProps)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Settings view visibility
        /// </summary>
        public Visibility SettingsView
        {
            get {
                if (EditAxisProps)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        #endregion VARIABLE GET/SET FUNCTIONS

        #region CONSTRUCTORS
        /// <summary>
        /// If neccessary to a fixed default constructor
        /// </summary>
        public SliderData()
        {
        }

        /// <summary>
        /// Generate the dependecy class informtaion based off of a JOINT AXIS CLASS
		/// A copy is better, because a reference can change across any thread
        /// </summary>
        public SliderData(AXIS_JOINT_NET iAxis)
        {
            // Copies label, value and limits out of the joint now; later changes to iAxis do not
            // reach this row. A joint type other than rotate or slide leaves Name, Value and both
            // limits at their defaults.
            this.AxisID = iAxis.JOINT_SCENE_ID;
            if (iAxis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.TYPE_ROTATE)
            {
                this.Name = ((AXIS_ROTATIONAL_NET)iAxis).JOINT_LABEL;
                this.Value = ((AXIS_ROTATIONAL_NET)iAxis).JOINT_VALUE;
                // When both limits are 0, the range -360 to 360 is used instead of a zero-width
                // range; any other pair is taken as is, so limits 0 and 90 give 0 to 90.
                if (((AXIS_ROTATIONAL_NET)iAxis).JOINT_LIMITS[0] == 0 && ((AXIS_ROTATIONAL_NET)iAxis).JOINT_LIMITS[1] == 0)
                {
                    this.Minimum = -360.0;
                    this.Maximum = 360.0;
                }
                else
                {
                    this.Minimum = ((AXIS_ROTATIONAL_NET)iAxis).JOINT_LIMITS[0];
                    this.Maximum = ((AXIS_ROTATIONAL_NET)iAxis).JOINT_LIMITS[1];
                }
            }
            else if (iAxis.JOINT_TYPE == AXIS_JOINT_TYPE_NET.TYPE_SLIDE)
            {
                this.Name = ((AXIS_TRANSLATIONAL_NET)iAxis).JOINT_LABEL;
                this.Value = ((AXIS_TRANSLATIONAL_NET)iAxis).JOINT_VALUE;
                // The same rule for sliding joints, with -4600 to 4600 used when both limits are
                // 0.
                if (((AXIS_TRANSLATIONAL_NET)iAxis).JOINT_LIMITS[0] == 0 &&
                   ((AXIS_TRANSLATIONAL_NET)iAxis).JOINT_LIMITS[1] == 0)
                {
                    this.Minimum = -4600.0;
                    this.Maximum = 4600.0;
                }
                else
                {
                    this.Minimum = ((AXIS_TRANSLATIONAL_NET)iAxis).JOINT_LIMITS[0];
                    this.Maximum = ((AXIS_TRANSLATIONAL_NET)iAxis).JOINT_LIMITS[1];
                }
            }
        }
        #endregion CONSTRUCTORS
    }
}
