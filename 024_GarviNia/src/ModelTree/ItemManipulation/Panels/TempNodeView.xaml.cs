/*
 * Provides a WPF panel for editing a temporary frame: six value text boxes, three corner combo
 * boxes, a position setter, and add and delete buttons. Callers first run Init, then push frame
 * data through UpdateInputs or UpdateInputsNoVisChange. These convert the frame matrix to rpy
 * values and select the matching corner entries. User edits leave the panel only through three
 * events: TextChanged carries all six values plus which axis changed, SelectedItemChanged carries
 * a chosen corner, and BtnClicked carries add or delete. Visibility switches between measure mode,
 * corner-select mode and DefaultView's button-only mode.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;


/* Class for a textbox and combobox template, that can be used, if some temporary transformation of a frame node or other internal is
 * required for indication purposes. The user inputs are sent to the general frame manipulation wizard or similar, and all relevant
 * text fields are updated, either with a "TempFrameChanged" or "ItemHasBeenChanged" event.
 * 
 * All dependencyproperties defined, are used for the MVVM-binding(view update by viewmodel) */

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    public partial class TempNodeView : UserControl, INotifyPropertyChanged, IEditorControl
    {
        //Changed eventhandler/eventarg are used for changing the frame, that is visualized as
        //the temporary node.
        #region Changed eventhandler/eventarg
        public delegate void tTextChanged(TransformCalc vals, ItemEditor.TempFrameChange changedCoord);
        /// <summary>
        /// Backing delegate for TextChanged; it stays null until the first handler is added, which
        /// is why EventTextChangedFire checks it before invoking.
        /// </summary>
        private tTextChanged eTextChanged;
        /// <summary>
        /// Maps a frame text box's name to the axis it edits. LoadTextBoxLookup builds it during
        /// Init, so a Return key press before Init has no lookup to read.
        /// </summary>
        private Dictionary<string, ItemEditor.TempFrameChange> TextBoxCoord;
        /// <summary>
        /// Occurs, when the user changes one of the textbox (+-1/-10 direct value change)
        /// or one of the line ups (corresponding measure pair is chosen).
        /// </summary>
        public event tTextChanged TextChanged
        {
            add { eTextChanged += value; }
            remove { eTextChanged -= value; }
        }
        private void EventTextChangedFire(TransformCalc vals, ItemEditor.TempFrameChange changedCoord)
        {
            // Raises TextChanged only when at least one handler is attached; with none, the edit
            // is dropped without effect.
            if (!(eTextChanged is null)) eTextChanged(vals, changedCoord);
        }
        #endregion

        //Edited eventhandler/eventarg are used for sending a general transform data change, like when
        //a line-up selection has changed, or the visibility of the template has switched.
        #region Edited eventhandler/eventarg
        public delegate void tSelectedItemChanged(eCorner selectedCorner, EventArgs e);
        private tSelectedItemChanged eSelectedItemChanged;
        /// <summary>
        /// Occurs, when the user operates on one of the line ups, to visualize the corner.
        /// </summary>
        public event tSelectedItemChanged SelectedItemChanged
        {
            add { eSelectedItemChanged += value; }
            remove { eSelectedItemChanged -= value; }
        }
        private void EventSelectedItemChangedFire(eCorner iNewSelectedCorner)
        {
            // Subscribers get the corner itself as the first argument; the EventArgs passed
            // alongside is a fresh, empty instance.
            if (!(eSelectedItemChanged is null)) eSelectedItemChanged(iNewSelectedCorner, new EventArgs());
        }
        #endregion

        //Btn clicked eventhandler/eventarg are used for adding temporary nodes as actual data to the tree.
        #region Btn clicked eventhandler/eventarg
        public delegate void tBtnClicked(bool add);
        private tBtnClicked eBtnClicked;
        /// <summary>
        /// Raised with true by the add button and false by the delete button; subscribers decide
        /// what adding or deleting means for the tree.
        /// </summary>
        public event tBtnClicked BtnClicked
        {
            add { eBtnClicked += value; }
            remove { eBtnClicked -= value; }
        }
        private void EventBtnClickedFire(bool add)
        {
            if (!(eBtnClicked is null)) eBtnClicked(add);
        }
        #endregion

        //Strig used to generalize visibility switch.
        private bool IsRefPanel = false;
        /// <summary>
        /// Label texts assigned to ChangeVisInputs; each names the mode the toggle button switches
        /// to, not the current one. IsRefPanel above is set only by Init and decides whether text
        /// boxes, the delete button and the toggle button are shown.
        /// </summary>
        private string ToMeasure = "Measure";
        private string ToCornerSelect = "Select corner";

        public TempNodeView()
        {
            InitializeComponent();
        }

        /* Generic notification method for changing the XProperty */
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name. The dependency properties in this class
        /// notify bindings through WPF themselves and do not go through this method.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (!(PropertyChanged is null))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /* Dependency property for textboxes */
        #region TextBox bindings
        public static readonly DependencyProperty XfvalueProperty =
            DependencyProperty.Register("Xfvalue", typeof(double), typeof(TempNodeView), new PropertyMetadata(0d));
        /// <summary>
        /// Defaults are written as 0d because a default value's type must match the registered
        /// double type; an int 0 would make registration fail.
        /// </summary>
        public static readonly DependencyProperty YfvalueProperty =
            DependencyProperty.Register("Yfvalue", typeof(double), typeof(TempNodeView), new PropertyMetadata(0d));
        public static readonly DependencyProperty ZfvalueProperty =
            DependencyProperty.Register("Zfvalue", typeof(double), typeof(TempNodeView), new PropertyMetadata(0d));
        public static readonly DependencyProperty AfvalueProperty =
            DependencyProperty.Register("Afvalue", typeof(double), typeof(TempNodeView), new PropertyMetadata(0d));
        public static readonly DependencyProperty BfvalueProperty =
            DependencyProperty.Register("Bfvalue", typeof(double), typeof(TempNodeView), new PropertyMetadata(0d));
        public static readonly DependencyProperty CfvalueProperty =
            DependencyProperty.Register("Cfvalue", typeof(double), typeof(TempNodeView), new PropertyMetadata(0d));

        /// <summary>
        /// CLR wrappers over the value properties. UpdateFrameManipTextBox writes all six, and
        /// TextBox_KeyDown reads all six to build the TransformCalc it sends.
        /// </summary>
        public double Xfvalue
        {
            get { return (double)GetValue(XfvalueProperty); }
            set { SetValue(XfvalueProperty, value); }
        }
        public double Yfvalue
        {
            get { return (double)GetValue(YfvalueProperty); }
            set { SetValue(YfvalueProperty, value); }
        }
        public double Zfvalue
        {
            get { return (double)GetValue(ZfvalueProperty); }
            set { SetValue(ZfvalueProperty, value); }
        }
        public double Afvalue
        {
            get { return (double)GetValue(AfvalueProperty); }
            set { SetValue(AfvalueProperty, value); }
        }
        public double Bfvalue
        {
            get { return (double)GetValue(BfvalueProperty); }
            set { SetValue(BfvalueProperty, value); }
        }
        public double Cfvalue
        {
            get { return (double)GetValue(CfvalueProperty); }
            set { SetValue(CfvalueProperty, value); }
        }
        #endregion

        /* Dependency property for Font size */
        #region FontSize binding
        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(double), typeof(TempNodeView), new PropertyMetadata(12d));

        /// <summary>
        /// Font size exposed for binding from XAML, defaulting to 12.
        /// </summary>
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }
        #endregion

        /* Dependency property for Name text field binding */
        #region String binding
        public static readonly DependencyProperty ChangeVisInputsProperty =
            DependencyProperty.Register("ChangeVisInputs", typeof(string), typeof(TempNodeView), new PropertyMetadata(""));

        /// <summary>
        /// Text of the toggle label. Init, ChangeVis_Click, DefaultView and the MeasureEnabled
        /// setter set it to ToMeasure or ToCornerSelect.
        /// </summary>
        public string ChangeVisInputs
        {
            get { return (string)GetValue(ChangeVisInputsProperty); }
            set { SetValue(ChangeVisInputsProperty, value); }
        }
        #endregion

        /* Dependency property for comboboxes */
        #region Combobox dependency items
        public static readonly DependencyProperty ComboBoxXPosProperty =
            DependencyProperty.Register("ComboBoxXPos", typeof(ObservableCollection<CornerCBox>), typeof(TempNodeView),
                new PropertyMetadata(new ObservableCollection<CornerCBox> {
                    new CornerCBox(eCorner.XOrig), new CornerCBox(eCorner.XM), new CornerCBox(eCorner.X0), new CornerCBox(eCorner.XP) }));
        /// <summary>
        /// Each list holds the four corners of one axis in a fixed order (for X: XOrig, XM, X0,
        /// XP). A corner's position in its list is the combo box index UpdateFrameManipComboBox
        /// selects; for example, X0 gives index 2.
        /// </summary>
        public static readonly DependencyProperty ComboBoxYPosProperty =
            DependencyProperty.Register("ComboBoxYPos", typeof(ObservableCollection<CornerCBox>), typeof(TempNodeView),
                new PropertyMetadata(new ObservableCollection<CornerCBox> {
                    new CornerCBox(eCorner.YOrig), new CornerCBox(eCorner.YM), new CornerCBox(eCorner.Y0), new CornerCBox(eCorner.YP) }));
        public static readonly DependencyProperty ComboBoxZPosProperty =
            DependencyProperty.Register("ComboBoxZPos", typeof(ObservableCollection<CornerCBox>), typeof(TempNodeView),
                new PropertyMetadata(new ObservableCollection<CornerCBox> {
                    new CornerCBox(eCorner.ZOrig), new CornerCBox(eCorner.ZM), new CornerCBox(eCorner.Z0), new CornerCBox(eCorner.ZP) }));

        /// <summary>
        /// Wrappers for the corner lists; UpdateFrameManipComboBox searches them by corner value to
        /// find the index to select.
        /// </summary>
        public ObservableCollection<CornerCBox> ComboBoxXPos
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBoxXPosProperty); }
            set { SetValue(ComboBoxXPosProperty, value); }
        }
        public ObservableCollection<CornerCBox> ComboBoxYPos
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBoxYPosProperty); }
            set { SetValue(ComboBoxYPosProperty, value); }
        }
        public ObservableCollection<CornerCBox> ComboBoxZPos
        {
            get { return (ObservableCollection<CornerCBox>)GetValue(ComboBoxZPosProperty); }
            set { SetValue(ComboBoxZPosProperty, value); }
        }
        #endregion

        //Button/title
        #region Button content
        public static readonly DependencyProperty ButtonTextProperty =
            DependencyProperty.Register("ButtonText", typeof(string), typeof(TempNodeView), new PropertyMetadata("Add Node", new PropertyChangedCallback(OnButtonTextPropertyChanged)));
        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }
        /// <summary>
        /// Runs when ButtonText changes. The source is the TempNodeView whose value changed, and
        /// e.NewValue holds the new text.
        /// </summary>
        private static void OnButtonTextPropertyChanged(DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            TempNodeView ins = source as TempNodeView;

            string newVal = (string)e.NewValue;
            ins.ButtonText = newVal;
        }
        #endregion

        #region Title content
        /// <summary>
        /// Title text, defaulting to "Temporary Node View"; its callback follows the same pattern
        /// as OnButtonTextPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty =
            DependencyProperty.Register("TitleText", typeof(string), typeof(TempNodeView), new PropertyMetadata("Temporary Node View", new PropertyChangedCallback(OnTitleTextPropertyChanged)));
        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }
        private static void OnTitleTextPropertyChanged(DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            TempNodeView ins = source as TempNodeView;

            string newVal = (string)e.NewValue;
            ins.TitleText = newVal;
        }

        #endregion

        #region Button enabled
        /// <summary>
        /// Defaults to true. Nothing in this class changes it, so enabling is left to bindings or
        /// callers.
        /// </summary>
        public static readonly DependencyProperty ButtonEnabledProperty =
            DependencyProperty.Register("ButtonEnabled", typeof(bool), typeof(TempNodeView), new PropertyMetadata(true));
        public bool ButtonEnabled
        {
            get { return (bool)GetValue(ButtonEnabledProperty); }
            set { SetValue(ButtonEnabledProperty, value); }
        }
        #endregion

        #region Combobox visibility
        /// <summary>
        /// Starts Collapsed, so corners are not offered until SetInputVisibility or ChangeVis_Click
        /// shows them.
        /// </summary>
        public static readonly DependencyProperty ComboBoxVisibilityProperty =
            DependencyProperty.Register("ComboBoxVisibility", typeof(Visibility), typeof(TempNodeView), new PropertyMetadata(Visibility.Collapsed));
        public Visibility ComboBoxVisibility
        {
            get { return (Visibility)GetValue(ComboBoxVisibilityProperty); }
            set { SetValue(ComboBoxVisibilityProperty, value); }
        }
        #endregion

        /* Handle textbox input */
        #region Textbox change events
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits a frame edit; other keys just type into the box.
            if (e.Key == Key.Return)
            {
                var textBox = (TextBox)sender;
                var prop = TextBox.TextProperty;

                // UpdateSource pushes the text into the binding source now instead of waiting for
                // the binding's own trigger. When the box is bound to one of the six values, the
                // values read below then include this edit. Boxes without a binding skip the push.
                var binding = BindingOperations.GetBindingExpression(textBox, prop);
                if (!(binding is null)) binding.UpdateSource();

                // The event carries all six values together with the changed axis from
                // TextBoxCoord. The sender must be one of the six named boxes for the lookup to
                // find its key.
                TransformCalc newVal = new TransformCalc(Xfvalue, Yfvalue, Zfvalue,
                    Afvalue, Bfvalue, Cfvalue);
                EventTextChangedFire(newVal, TextBoxCoord[textBox.Name]);
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            var prop = TextBox.TextProperty;

            var binding = BindingOperations.GetBindingExpression(textBox, prop);

            // UpdateTarget copies the source value back into the box. Text left uncommitted when
            // focus moves is replaced by the current value rather than kept.
            if (!(binding is null)) binding.UpdateTarget();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tBox = (TextBox)sender;
            // The change block groups the comma replacements into one edit. Each comma becomes a
            // period of the same length, so the offsets of later changes stay valid.
            using (tBox.DeclareChangeBlock())
            {
                foreach (TextChange change in e.Changes)
                {
                    // Deletions add no text, so they cannot introduce a comma.
                    if (change.AddedLength == 0) continue;

                    // Example: pasting "1,5" at offset 0 selects those three characters, replaces
                    // them with "1.5", and then puts the caret at offset 3 after the inserted
                    // text. The replacement raises TextChanged again, but that text has no comma,
                    // so the handling stops there.
                    tBox.Select(change.Offset, change.AddedLength);
                    if (tBox.SelectedText.Contains(',')) tBox.SelectedText = tBox.SelectedText.Replace(',', '.');
                    tBox.Select(change.Offset + change.AddedLength, 0);
                }
            }
        }
        #endregion

        /* Handle corner combobox input, either mirroring or directly affecting position. */
        #region Combobox change events
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection (index -1, as set by UpdateFrameManipComboBox for eCorner.None)
            // yields a null item, and no event is raised.
            CornerCBox newCorner = (CornerCBox)((ComboBox)sender).SelectedItem;
            if (!(newCorner is null)) EventSelectedItemChangedFire(newCorner.SelectedCorner);
        }
        #endregion

        #region Add/Delete actual node change events
        /// <summary>
        /// The add and delete buttons only raise BtnClicked with true or false; this panel does no
        /// tree work itself.
        /// </summary>
        private void Add_Click(Object sender, RoutedEventArgs e)
        {
            EventBtnClickedFire(true);
        }
        private void Delete_Click(Object sender, RoutedEventArgs e)
        {
            EventBtnClickedFire(false);
        }
        /// <summary>
        /// Toggles between the measure text boxes and the corner combo boxes. IsVisible is also
        /// false when an ancestor is hidden, so in that case a click switches to the text boxes.
        /// </summary>
        private void ChangeVis_Click(Object sender, RoutedEventArgs e)
        {
            if (textboxes.IsVisible)
            {
                // Hidden rather than Collapsed keeps the text boxes' layout space, so the panel
                // keeps its size when switching.
                textboxes.Visibility = Visibility.Hidden;
                ComboBoxVisibility = Visibility.Visible;
                ChangeVisInputs = ToMeasure;
            } else
            {
                textboxes.Visibility = Visibility.Visible;
                ComboBoxVisibility = Visibility.Hidden;
                ChangeVisInputs = ToCornerSelect;
            }
        }
        #endregion

        /* Dependency property for Measure Enabled */
        #region Measure Enabled
        public static readonly DependencyProperty MeasureEnabledProperty =
            DependencyProperty.Register("MeasureEnabled", typeof(bool), typeof(TempNodeView), new PropertyMetadata(false));
        public bool MeasureEnabled
        {
            get { return (bool)GetValue(MeasureEnabledProperty); }
            // Turning measure off resets the label to ToMeasure, and the value always sets
            // buttonpanel.IsEnabled. WPF bindings and styles call SetValue directly, so these side
            // effects run only when code assigns this property.
            set { if(!value) ChangeVisInputs = ToMeasure; buttonpanel.IsEnabled = value; SetValue(MeasureEnabledProperty, value);  }
        }
        #endregion

        #region Position setter
        private void PositionSetter_TextChanged(eAxis changedAx, TransformCalc newVal)
        {
            // Forwards a position setter edit as a TextChanged event. The true in TempFrameChange
            // marks it as coming from the position setter, unlike the false used for the frame
            // text boxes.
            EventTextChangedFire(newVal, new ItemEditor.TempFrameChange(changedAx, true));
        }
        #endregion

        /// <summary>
        /// Initiates the enums in the comboxes.
        /// </summary>
        /// <param name="isRef"></param>
        public void Init(bool isRef)
        {
            // Must run before the panel takes input: it sets the reference flag, builds the text
            // box lookup and initialises the position setter.
            IsRefPanel = isRef;
            if(isRef)
            {
                // Reference panels never offer the toggle or delete button.
                changeVisBtn.Visibility = Visibility.Hidden;
                deleteBtn.Visibility = Visibility.Hidden;
            }
            ChangeVisInputs = ToMeasure;

            LoadTextBoxLookup();
            posSetter.Init(1.0, 10.0, 15.0, 90.0);
        }

        /// <summary>
        /// Updates inputs and ensures that measure is prioritized compared to select corner
        /// </summary>
        /// <param name="iData">Frame data for origin and frame(2 matrix representations) + LAU selection</param>
        /// <param name="nodeType">Node type, for determining visibility of measming/select corner and buttons</param>
        public void UpdateInputs(TempFrameData iData, GLVisualizerNET.TrNodeTypeNet nodeType)
        {
            // Values are written first; SetInputVisibility then decides which inputs the node type
            // shows.
            UpdateMeasInputs(iData.Transformation);
            UpdateFrameManipInputs(iData);

            SetInputVisibility(nodeType);
        }

        /// <summary>
        /// Same value updates as UpdateInputs but leaves visibility unchanged, so a mode the user
        /// picked with the toggle button is kept.
        /// </summary>
        public void UpdateInputsNoVisChange(TempFrameData iData, GLVisualizerNET.TrNodeTypeNet nodeType)
        {
            UpdateMeasInputs(iData.Transformation);
            UpdateFrameManipInputs(iData);
        }

        // Update internal f/u
        private void UpdateFrameManipInputs(TempFrameData iData)
        {
            UpdateFrameManipComboBox(iData);
            UpdateFrameManipTextBox(iData);
        }

        // Update the textbox data, that concern the origin node transformation, always from the rpy representation to avoid jitter.
        private void UpdateFrameManipTextBox(TempFrameData iData)
        {
            // The frame matrix is always converted to rpy before display; the six properties are
            // then set one by one.
            TransformCalc rpyTrafo = TransformCalc.MatrToRpy(iData.FrameTrafo);
            Xfvalue = rpyTrafo.X;
            Yfvalue = rpyTrafo.Y;
            Zfvalue = rpyTrafo.Z;
            Afvalue = rpyTrafo.A;
            Bfvalue = rpyTrafo.B;
            Cfvalue = rpyTrafo.C;
        }

        // Update the combobox data, that concern the frame visualization approach
        private void UpdateFrameManipComboBox(TempFrameData iData)
        {
            // eCorner.None clears the selection with -1. Any other corner must appear in the axis
            // list, since First throws when nothing matches. For example, YP sits at position 3 of
            // ComboBoxYPos, so it gives index 3.
            comboBoxX.SelectedIndex = iData.SelectedCorner[0] != eCorner.None ? ComboBoxXPos.IndexOf(
                ComboBoxXPos.Where(pos => pos.SelectedCorner == iData.SelectedCorner[0]).First()) : -1;
            comboBoxY.SelectedIndex = iData.SelectedCorner[1] != eCorner.None ? ComboBoxYPos.IndexOf(
                ComboBoxYPos.Where(pos => pos.SelectedCorner == iData.SelectedCorner[1]).First()) : -1;
            comboBoxZ.SelectedIndex = iData.SelectedCorner[2] != eCorner.None ? ComboBoxZPos.IndexOf(
                ComboBoxZPos.Where(pos => pos.SelectedCorner == iData.SelectedCorner[2]).First()) : -1;
        }

        // Makes sure that only measure or select corner comboboxes are enabled, depending on the given nodetype
        // Also makes sure, that the ButtonPanel is initially hidden.
        private void SetInputVisibility(GLVisualizerNET.TrNodeTypeNet nodeType)
        {
            // Shows the input area and collapses the button panel that DefaultView had shown.
            inputfields.Visibility = Visibility.Visible;

            buttonpanel.Visibility = Visibility.Collapsed;
            // The toggle button is visible by default except on reference panels; placement nodes
            // collapse it below.
            changeVisBtn.Visibility = IsRefPanel ? Visibility.Hidden : Visibility.Visible;
            // Placement nodes use text boxes only. All other node types start in corner-select
            // mode with the text boxes hidden. Reference panels collapse the text boxes in both
            // cases.
            if (nodeType == GLVisualizerNET.TrNodeTypeNet.trPlacementType)
            {
                ComboBoxVisibility = Visibility.Collapsed;
                textboxes.Visibility = IsRefPanel ? Visibility.Collapsed : Visibility.Visible;
                changeVisBtn.Visibility = Visibility.Collapsed;
            }
            else
            { 
                ComboBoxVisibility = Visibility.Visible;
                textboxes.Visibility = IsRefPanel ? Visibility.Collapsed : Visibility.Hidden;
            }
        }

        // Updates the position setter, connected to the transfromation of the internal temporary frame(take the y-axis as common transformation)
        private void UpdateMeasInputs(GLVisualizerNET.matH4 iMat)
        {
            // Hands the full matrix to the position setter, which handles its own display.
            posSetter.Update(iMat);
        }

        /// <summary>
        /// Resets the template to a default mode, where a button is added and
        /// all else is disabled(e.g. when the parent node is recalculated)
        /// </summary>
        public void DefaultView()
        {
            // Default mode collapses the inputs and the combo boxes and shows only the add/delete
            // button panel. On reference panels the button panel is collapsed too.
            textboxes.Visibility = IsRefPanel ? Visibility.Collapsed : Visibility.Hidden;
            ComboBoxVisibility = Visibility.Collapsed;
            inputfields.Visibility = Visibility.Collapsed;
            buttonpanel.Visibility = IsRefPanel ? Visibility.Collapsed : Visibility.Visible;
            ChangeVisInputs = ToMeasure;
        }

        /* Load node type lookup for text fields */
        private void LoadTextBoxLookup()
        {
            // Keys are the names of the six frame text boxes, which TextBox_KeyDown looks up by
            // sender name; false marks these as frame text box edits. Each Init call rebuilds the
            // lookup.
            TextBoxCoord = new Dictionary<string, ItemEditor.TempFrameChange>()
            {
                { Xf.Name, new ItemEditor.TempFrameChange(eAxis.X, false) },
                { Yf.Name, new ItemEditor.TempFrameChange(eAxis.Y, false) },
                { Zf.Name, new ItemEditor.TempFrameChange(eAxis.Z, false) },
                { Af.Name, new ItemEditor.TempFrameChange(eAxis.A, false) },
                { Bf.Name, new ItemEditor.TempFrameChange(eAxis.B, false) },
                { Cf.Name, new ItemEditor.TempFrameChange(eAxis.C, false) },
            };
        }
    }
}
