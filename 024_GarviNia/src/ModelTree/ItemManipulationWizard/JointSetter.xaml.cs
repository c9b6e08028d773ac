/*
 * Hosts a wizard page that edits one property of a joint (axis direction, rotation centre or
 * travel limits), chosen through SetMode. Init must run first: it stores the editor function
 * collection and builds the direction combo, the two coordinate views and the corner selector in
 * code, then subscribes to their change events. Each change handler puts only the edited field
 * into a new JointProps, writes it through FColl.Do.pSetAxisJoint and calls Show. Show reads the
 * joint back through FColl.Ask and pushes the field for the current mode into the editors.
 * Validate checks that the editors match the stored joint data, and AxVal keeps the test slider's
 * starting value so Reset can restore it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Interaktionslogik für JointSetter.xaml
    /// </summary>
    public partial class JointSetter : UserControl, INormalItem, IMenuItem, ItemManipulation.IEditorControl, INotifyPropertyChanged
    {
        #region Definitions
        /// <summary>
        /// Show and Validate both switch on this mode, and Unknown makes Validate fail.
        /// </summary>
        public enum eJointMode
        {
            Unknown,
            DirectionSet,
            RotCenterSet,
            LimitSet
        }
        #endregion

        #region Members
        /// <summary>
        /// Null until Init runs; Ask reads joint data and the slider, Do writes joint changes.
        /// </summary>
        Command.EditorMethods FColl;
        eJointMode fMode = eJointMode.Unknown;

        /// <summary>
        /// NaN means no slider value is captured; Show fills it, Validate and Retreat clear it,
        /// Reset_Click reads it.
        /// </summary>
        double AxVal { get; set; } = double.NaN;

        #region IMenuItem
        /// <summary>
        /// PathProgressState casts this to ProgressData and rewrites its Text and Status.
        /// </summary>
        public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);
        #endregion
        #endregion
        #region Construct
        public JointSetter()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter is private and raises PropertyChanged, so SetMode is the only way in from
        /// outside.
        /// </summary>
        public eJointMode JMode {
            get { return fMode; }
            private set { fMode = value; OnPropertyChanged("JMode"); }
        }
        #region IMenuItem
        public int ID { get; private set; }
        public string ItemName { get; private set; }
        public object ParentItem { get; set; }
        public object ChildItem { get; set; }
        public bool Subscribed { get; set; }
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }
        #endregion
        #region INormalItem
        public event System.EventHandler OpRequest;
        #endregion
        #endregion

        #region Methods
        #region IMenuItem
        /// <summary>
        /// This always returns true, so PathProgressState marks this step Valid whenever it lists
        /// it.
        /// </summary>
        public bool CheckValidity()
        {
            return true;
        }
        /// <summary>
        /// The child editors are new objects on every call and are stored in dependency properties,
        /// so Show, Validate and the handlers fail with nulls until this has run.
        /// </summary>
        public void Init(int iID, string name, Command.EditorMethods functions)
        {
            ID = iID;
            ItemName = name;
            FColl = functions;

            DirComboView = new ComboBox();
            CustomDirView = new ItemManipulation.Panels.CoordView();
            CustomRCView = new ItemManipulation.Panels.CoordView();
            CustomRCComboView = new ItemManipulation.Panels.CoordSelect();

            // With this as the Source, the combo's items follow ComboBDirection even if that
            // property is later replaced.
            var dirbinding = new Binding("ComboBDirection"); dirbinding.Source = this;
            DirComboView.SetBinding(ComboBox.ItemsSourceProperty, dirbinding);
            DirComboView.SelectionChanged += Direction_SelectionChanged;

            CustomDirView.Init(DataHandling.eAxis.X, DataHandling.eAxis.Y, DataHandling.eAxis.Z);
            CustomDirView.ValueChanged += CustomDirView_ValueChanged;
            CustomRCView.Init(DataHandling.eAxis.X, DataHandling.eAxis.Y, DataHandling.eAxis.Z);
            CustomRCView.ValueChanged += CustomRCView_ValueChanged;
            // The corner selector gets four options per axis: the origin, minus, zero and plus
            // corners.
            CustomRCComboView.Init(
                /*X*/  new ObservableCollection<CornerCBox>(new List<CornerCBox>() {  new CornerCBox(DataHandling.eCorner.XOrig), new CornerCBox(DataHandling.eCorner.XM), new CornerCBox(DataHandling.eCorner.X0), new CornerCBox(DataHandling.eCorner.XP)
                                                                               }), 
                /*Y*/  new ObservableCollection<CornerCBox>(new List<CornerCBox>() {  new CornerCBox(DataHandling.eCorner.YOrig), new CornerCBox(DataHandling.eCorner.YM), new CornerCBox(DataHandling.eCorner.Y0), new CornerCBox(DataHandling.eCorner.YP)
                                                                               }), 
                /*Z*/  new ObservableCollection<CornerCBox>(new List<CornerCBox>() {  new CornerCBox(DataHandling.eCorner.ZOrig), new CornerCBox(DataHandling.eCorner.ZM), new CornerCBox(DataHandling.eCorner.Z0), new CornerCBox(DataHandling.eCorner.ZP)
                                                                               })
                                                  );
            CustomRCComboView.ComboSelected += CustomRCComboView_ComboSelected;
        }
        /// <summary>
        /// Only the field of the current mode is pushed into the editors, but the slider is fetched
        /// in every mode, including Unknown.
        /// </summary>
        public void Show()
        {
            var jact = FColl.Ask.pGetJointData();
            switch (JMode) {
                case eJointMode.DirectionSet:
                    if (jact.AxisDir != DataHandling.eCorner.None)
                    {
                        // This picks the combo entry whose corner equals the stored direction.
                        // First throws if the stored corner is not one of the six entries. Setting
                        // SelectedIndex raises Direction_SelectionChanged only when the index
                        // changes; that handler writes the same direction back and calls Show
                        // again, and the second pass leaves the index unchanged, so the chain
                        // stops there.
                        DirComboView.SelectedIndex = ComboBDirection.IndexOf(ComboBDirection.Where(c => c.SelectedCorner == jact.AxisDir).First());
                    }
                    else
                        DirComboView.SelectedIndex = -1;

                    if (jact.Axis != null) {
                        // The three stored components fill the first three TransformCalc values,
                        // and the other three are zero.
                        CustomDirView.SetValues(new DataHandling.TransformCalc(jact.Axis[0], jact.Axis[1], jact.Axis[2], 0, 0, 0));
                    }
                    break;
                case eJointMode.RotCenterSet:
                    if (jact.RotCenter != null)
                        CustomRCView.SetValues(new DataHandling.TransformCalc(jact.RotCenter[0], jact.RotCenter[1], jact.RotCenter[2], 0, 0, 0));

                    if (jact.RotCenterCorner != null)
                        CustomRCComboView.SetSelectedItems(jact.RotCenterCorner);
                    break;
                case eJointMode.LimitSet:
                    if (jact.Limits != null) {
                        LimitMin = jact.Limits[0];
                        LimitMax = jact.Limits[1];
                    }
                    break;
                case eJointMode.Unknown:
                default:
                    break;
            }
            // AxVal is captured only while it is NaN, meaning at the first Show after
            // construction, Validate or Retreat. Later Shows keep the original slider value.
            TestSlider = FColl.Ask.pGetSelectedAxisSlider();
            if (double.IsNaN(AxVal)) AxVal = TestSlider.Value;
        }
        /// <summary>
        /// This returns false on the first mismatch, on a missing or wrong-length array, or in
        /// Unknown mode. Only a full match clears AxVal and returns true.
        /// </summary>
        public bool Validate()
        {
            var jact = FColl.Ask.pGetJointData();
            switch (JMode) {
                case eJointMode.DirectionSet:
                    if (jact.AxisDir != DataHandling.eCorner.None)
                    {
                        // The combo is checked only when a direction corner is stored, but the
                        // custom axis below must match in every case.
                        if (DirComboView.SelectedItem == null || jact.AxisDir != ((CornerCBox)DirComboView.SelectedItem).SelectedCorner) return false;
                    }
                    if (jact.Axis != null && jact.Axis.Length == 3) {
                        if (CustomDirView.GetValues() != new DataHandling.TransformCalc(jact.Axis[0], jact.Axis[1], jact.Axis[2], 0, 0, 0))
                            return false;
                    }
                    else return false;
                    break;
                case eJointMode.RotCenterSet:
                    if (jact.RotCenter != null && jact.RotCenter.Length == 3)
                        {
                        if (CustomRCView.GetValues() != new DataHandling.TransformCalc(jact.RotCenter[0], jact.RotCenter[1], jact.RotCenter[2], 0, 0, 0))
                            return false;
                    }
                    else return false;
                    // The three corners are compared by position against the selector's current
                    // picks.
                    if (jact.RotCenterCorner != null && jact.RotCenterCorner.Length == 3)
                    {
                        var corn = CustomRCComboView.GetSelectedItems();
                        for (int i = 0; i < corn.Length; i++)
                        {
                            if (corn[i] != jact.RotCenterCorner[i]) return false;
                        }
                    }
                    else return false;
                    break;
                case eJointMode.LimitSet:
                    if (jact.Limits != null && jact.Limits.Length == 2) {
                        // Exact double comparison: a limit that reads back with even a tiny
                        // difference fails validation.
                        if (jact.Limits[0] != LimitMin || jact.Limits[1] != LimitMax)
                            return false;
                    }
                    else return false;
                    break;
                case eJointMode.Unknown:
                default:
                    return false;
            }
            AxVal = double.NaN;
            return true;
        }
        /// <summary>
        /// Clearing AxVal makes the next Show capture the slider's value again.
        /// </summary>
        public void Retreat()
        {
            AxVal = double.NaN;
        }
        #endregion
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This notifies only for names passed in; here that is JMode.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion

        #region Dependency Properties
        /// <summary>
        /// The default is 12 until a host sets the value.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(JointSetter), new PropertyMetadata(12.0d));

        //Directional
        public static readonly DependencyProperty ComboBDirectionProperty = DependencyProperty.Register("ComboBDirection", typeof(ObservableCollection<CornerCBox>), typeof(JointSetter), new PropertyMetadata(new ObservableCollection<CornerCBox>() {
            new CornerCBox(DataHandling.eCorner.XM), new CornerCBox(DataHandling.eCorner.XP), new CornerCBox(DataHandling.eCorner.YM), new CornerCBox(DataHandling.eCorner.YP),
            new CornerCBox(DataHandling.eCorner.ZM), new CornerCBox(DataHandling.eCorner.ZP)}));
        /// <summary>
        /// The default collection sits in the property metadata, so all JointSetter instances that
        /// never set their own share this one list of six entries, a minus and a plus per axis.
        /// </summary>
        public ObservableCollection<CornerCBox> ComboBDirection
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBDirectionProperty); }
            set { SetValue(ComboBDirectionProperty, value); }
        }

        //LimitSetter
        public static readonly DependencyProperty LimitMaxProperty = DependencyProperty.Register("LimitMax", typeof(double), typeof(JointSetter), new PropertyMetadata(0.0d));
        public double LimitMax
        {
            get { return (double)GetValue(LimitMaxProperty); }
            set { SetValue(LimitMaxProperty, value); }
        }

        /// <summary>
        /// Both limits default to 0. Show fills them from joint data, and Limits_KeyDown sends both
        /// together.
        /// </summary>
        public static readonly DependencyProperty LimitMinProperty = DependencyProperty.Register("LimitMin", typeof(double), typeof(JointSetter), new PropertyMetadata(0.0d));
        public double LimitMin
        {
            get { return (double)GetValue(LimitMinProperty); }
            set { SetValue(LimitMinProperty, value); }
        }

        /// <summary>
        /// The editor panels are dependency properties holding controls built in Init; they stay
        /// null before Init.
        /// </summary>
        public static readonly DependencyProperty CustomDirViewProperty = DependencyProperty.Register("CustomDirView", typeof(ItemManipulation.Panels.CoordView), typeof(JointSetter));
        public ItemManipulation.Panels.CoordView CustomDirView
        {
            get { return (ItemManipulation.Panels.CoordView)GetValue(CustomDirViewProperty); }
            set { SetValue(CustomDirViewProperty, value); }
        }

        //Directional mode
        public static readonly DependencyProperty DirComboViewProperty = DependencyProperty.Register("DirComboView", typeof(ComboBox), typeof(JointSetter));
        public ComboBox DirComboView
        {
            get { return (ComboBox)GetValue(DirComboViewProperty); }
            set { SetValue(DirComboViewProperty, value); }
        }

        //RotCenter mode
        public static readonly DependencyProperty CustomRCViewProperty = DependencyProperty.Register("CustomRCView", typeof(ItemManipulation.Panels.CoordView), typeof(JointSetter));
        public ItemManipulation.Panels.CoordView CustomRCView
        {
            get { return (ItemManipulation.Panels.CoordView)GetValue(CustomRCViewProperty); }
            set { SetValue(CustomRCViewProperty, value); }
        }
        public static readonly DependencyProperty CustomRCComboViewProperty = DependencyProperty.Register("CustomRCComboView", typeof(ItemManipulation.Panels.CoordSelect), typeof(JointSetter));
        public ItemManipulation.Panels.CoordSelect CustomRCComboView
        {
            get { return (ItemManipulation.Panels.CoordSelect)GetValue(CustomRCComboViewProperty); }
            set { SetValue(CustomRCComboViewProperty, value); }
        }

        /// <summary>
        /// This is replaced on every Show with the slider FColl reports for the selected axis.
        /// </summary>
        public static readonly DependencyProperty TestSliderProperty = DependencyProperty.Register("TestSlider", typeof(ItemManipulation.Panels.SliderData), typeof(JointSetter));
        public ItemManipulation.Panels.SliderData TestSlider
        {
            get { return (ItemManipulation.Panels.SliderData)GetValue(TestSliderProperty); }
            set { SetValue(TestSliderProperty, value); }
        }
        #endregion
        #region Events
        /// <summary>
        /// Only Axis is set on the new JointProps, taken from the X, Y and Z of the changed value;
        /// Show then reloads every editor for the mode.
        /// </summary>
        private void CustomDirView_ValueChanged(Command.ChangedValue iChanged)
        {
            if (iChanged != null) {
                DataHandling.JointData.JointProps newVal = new DataHandling.JointData.JointProps() { Axis = new double[] { iChanged.Value.X, iChanged.Value.Y, iChanged.Value.Z } };
                FColl.Do.pSetAxisJoint(newVal);  //Set new value

                Show(); //Reflect changes
            }
        }
        /// <summary>
        /// A null selection, such as after Show sets index -1, writes nothing.
        /// </summary>
        private void Direction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = (CornerCBox)(sender as ComboBox).SelectedItem;
            if (item != null)
            {
                DataHandling.JointData.JointProps newVal = new DataHandling.JointData.JointProps() { AxisDir = item.SelectedCorner };
                FColl.Do.pSetAxisJoint(newVal);  //Set new value

                Show(); //Reflect changes
            }
        }
        
        //RotCenter
        private void CustomRCView_ValueChanged(Command.ChangedValue iChanged)
        {
            if (iChanged != null) {
                DataHandling.JointData.JointProps newVal = new DataHandling.JointData.JointProps() { RotCenter = new double[] { iChanged.Value.X, iChanged.Value.Y, iChanged.Value.Z } };
                FColl.Do.pSetAxisJoint(newVal);  //Set new value

                Show(); //Reflect changes
            }
        }
        /// <summary>
        /// The corner goes through SetRCCorner rather than a property setter; a null selection is
        /// ignored.
        /// </summary>
        private void CustomRCComboView_ComboSelected(CornerCBox iSelected)
        {
            if (iSelected != null)
            {
                DataHandling.JointData.JointProps newVal = new DataHandling.JointData.JointProps();
                newVal.SetRCCorner(iSelected.SelectedCorner);
                FColl.Do.pSetAxisJoint(newVal);  //Set new value

                Show(); //Reflect changes
            }
        }



        //Limits
        private void Limits_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return first pushes the box's text into its bound source so LimitMin and LimitMax
            // hold the typed value, then sends both limits as one pair. Escape reuses the
            // focus-loss path with null event args.
            if(e.Key == System.Windows.Input.Key.Return)
            {
                var txtB = ((TextBox)sender);
                var textb = TextBox.TextProperty;
                var t = BindingOperations.GetBindingExpression(txtB, textb);
                t?.UpdateSource();
                DataHandling.JointData.JointProps newVal = new DataHandling.JointData.JointProps() { Limits = new double[] { LimitMin, LimitMax } };
                FColl.Do.pSetAxisJoint(newVal);  //Set new value

                Show(); //Reflect changes
            } else if (e.Key == System.Windows.Input.Key.Escape)
            {
                Limits_LostFocus(sender, null);
            }
        }

        private void Limits_LostFocus(object sender, RoutedEventArgs e)
        {
            //On focus loss, text field reset to current Dataset value
            var txtB = ((TextBox)sender);
            var textb = TextBox.TextProperty;
            var t = BindingOperations.GetBindingExpression(txtB, textb);
            // UpdateTarget throws away uncommitted text, and Show then reloads the limits from the
            // joint, so a value typed without Return is lost.
            t?.UpdateTarget();
            Show();
        }

        /// <summary> Testslider value</summary>
        private void SliderVal_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return only commits the text to the bound source; unlike the limit boxes, nothing is
            // written to the joint here.
            if(e.Key == System.Windows.Input.Key.Return)
            {
                var txtB = ((TextBox)sender);
                var textb = TextBox.TextProperty;
                var t = BindingOperations.GetBindingExpression(txtB, textb);
                t?.UpdateSource();
            } else if (e.Key == System.Windows.Input.Key.Escape)
            {
                SliderVal_LostFocus(sender, null);
            }
        }
        /// <summary>
        /// Reverts the text from its source without calling Show.
        /// </summary>
        private void SliderVal_LostFocus(object sender, RoutedEventArgs e)
        {
            //On focus loss, text field reset to current Dataset value
            var txtB = ((TextBox)sender);
            var textb = TextBox.TextProperty;
            var t = BindingOperations.GetBindingExpression(txtB, textb);
            t?.UpdateTarget();
        }

        private void Slider_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            e.Handled = true;   //Only possible with mouse event => no automatic translation of slider position
        }

        /// <summary>
        /// This does nothing if no slider has been fetched or no start value is held, for example
        /// right after Validate succeeded.
        /// </summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            if (TestSlider != null && !double.IsNaN(AxVal)) {
                TestSlider.Value = AxVal;
            }
        }

        public void SetMode(eJointMode iMode) => JMode = iMode;

        /// <summary>
        /// Lists that display this control show its item name.
        /// </summary>
        public override string ToString()
        {
            return ItemName;
        }
        #endregion
    }
}
