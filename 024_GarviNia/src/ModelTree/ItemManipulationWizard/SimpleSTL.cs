/*
 * Lets the user pick a primitive solid and enter its size, then hands the result to the editor.
 * The shape combo draws ShapeCBox wrappers from CBoxSrc and sets SelectedType. Prism sizes arrive
 * through the PrismXYZ CoordView, whose ValueChanged event copies all three values into PrismDim,
 * while cylinder and sphere sizes sit in DValue, HValue and DSValue. CheckValidity tests the
 * fields of the selected shape for positive values, and Validate builds a PrimitiveSTL from the
 * same fields and passes it to FColl.Ask.pSetAdditionData. Init must run first, since it stores
 * FColl and creates PrismXYZ and CBoxSrc.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Linq;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.ItemManipulationWizard 
{
    /// <summary>
    /// Interaction logic for SimpleSTL.xaml
    /// </summary>
    public partial class SimpleSTL : UserControl, INormalItem, IMenuItem, IEditorControl 
    {
        /// <summary>
        /// Combo box entry wrapping one shape type, with ToString giving the shown label; ToString
        /// throws KeyNotFoundException for any ePrimTyp missing from shapeToString.
        /// </summary>
        public class ShapeCBox 
        {
            /// <summary>
            /// Built anew for every ShapeCBox; only these four shape types have labels.
            /// </summary>
            public readonly Dictionary<ModelCMDHandler.ePrimTyp, string> shapeToString = 
            new Dictionary<ModelCMDHandler.ePrimTyp, string>() { { ModelCMDHandler.ePrimTyp.None, "-" },
                                                                 { ModelCMDHandler.ePrimTyp.Box, "Prism" },
                                                                 { ModelCMDHandler.ePrimTyp.Cylinder, "Cylinder" },
                                                                 { ModelCMDHandler.ePrimTyp.Sphere, "Sphere" } };

            public ShapeCBox(ModelCMDHandler.ePrimTyp iVal) 
            {
                Shape = iVal;
            }

            public ModelCMDHandler.ePrimTyp Shape { get; set; }

            public override string ToString() 
            {
                return this.shapeToString[Shape];
            }
        }
       
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(SimpleSTL), new PropertyMetadata(12.0));

        /// <summary>
        /// Registered without metadata, so until the combo sets it the value is the default of the
        /// enum type.
        /// </summary>
        public static readonly DependencyProperty SelectedTypeProperty = DependencyProperty.Register("SelectedType", typeof(ModelCMDHandler.ePrimTyp), typeof(SimpleSTL));

        public static readonly DependencyProperty PrismXYZProperty = DependencyProperty.Register("PrismXYZ", typeof(CoordView), typeof(SimpleSTL));

        /// <summary>
        /// DValue and HValue size a cylinder and DSValue a sphere; CheckValidity requires the ones
        /// for the selected shape to be above zero.
        /// </summary>
        public static readonly DependencyProperty DValueProperty = DependencyProperty.Register("DValue", typeof(double), typeof(SimpleSTL), new PropertyMetadata(0.0));
        public static readonly DependencyProperty HValueProperty = DependencyProperty.Register("HValue", typeof(double), typeof(SimpleSTL), new PropertyMetadata(0.0));
        public static readonly DependencyProperty DSValueProperty = DependencyProperty.Register("DSValue", typeof(double), typeof(SimpleSTL), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CBoxSrcProperty = DependencyProperty.Register("CBoxSrc", typeof(ObservableCollection<ShapeCBox>), typeof(SimpleSTL));



        private EditorMethods FColl;

        public SimpleSTL() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the prism sizes last read from PrismXYZ; it changes only when PrismXYZ raises
        /// ValueChanged, so edits not yet reported do not reach Validate or CheckValidity.
        /// </summary>
        private TransformCalc PrismDim { get; set; } = new TransformCalc();

        #region Properties

        public ModelCMDHandler.ePrimTyp SelectedType 
        {
            get { return (ModelCMDHandler.ePrimTyp)GetValue(SelectedTypeProperty); }
            set { SetValue(SelectedTypeProperty, value); }
        }

        public CoordView PrismXYZ 
        {
            get { return (CoordView)GetValue(PrismXYZProperty); }
            set { SetValue(PrismXYZProperty, value); }
        }

        public double DValue 
        {
            get { return (double)GetValue(DValueProperty); }
            set { SetValue(DValueProperty, value); }
        }

        public double HValue 
        {
            get { return (double)GetValue(HValueProperty); }
            set { SetValue(HValueProperty, value); }
        }

        public double DSValue 
        {
            get { return (double)GetValue(DSValueProperty); }
            set { SetValue(DSValueProperty, value); }
        }

        public ObservableCollection<ShapeCBox> CBoxSrc 
        {
            get { return (ObservableCollection<ShapeCBox>)GetValue(CBoxSrcProperty); }
            set { SetValue(CBoxSrcProperty, value); }
        }

        public double FontSizeM 
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public bool Subscribed { get; set; }

        #endregion

        /// <summary>
        /// Implements the IMenuItem interface
        /// </summary>
        /// <param name="iID"> The id of this item</param>
        /// <param name="iName">The name of this item</param>
        /// <param name="functions">the EditorMethods instance of this item</param>
        public void Init(int iID, string iName, EditorMethods functions) 
        {
            ID = iID;
            ItemName = iName;
            FColl = functions;
            // PrismXYZ is created here rather than in the constructor, so it stays null until Init
            // runs.
            PrismXYZ = new CoordView();
            PrismXYZ.Init(eAxis.X, eAxis.Y, eAxis.Z);
            PrismXYZ.ValueChanged += new CoordView.tValueChanged(this.PrismXYZ_ValueChanged);
            PrismXYZ.ValidateOnLostFocus = true;

            // Only the Box entry is offered, so through the combo only a prism can be chosen.
            CBoxSrc = new ObservableCollection<ShapeCBox>() { new ShapeCBox(ModelCMDHandler.ePrimTyp.Box) };
            // Gives the combo a starting selection, index 0 being the Box entry of CBoxSrc.
            this.shapeCombo.SelectedIndex = 0;
        }

        public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);

        /// <summary>
        /// initializes interface to defaults
        /// </summary>
        public void Show() { }

        /// <summary>
        /// validate user inputs for next
        /// </summary>
        /// <returns>user inputs valid for this item</returns>
        public bool Validate() 
        {
            // Stays null for None or any unlisted shape, and is still passed on below.
            DataHandling.EditorData.ElementAdditionData.PrimitiveSTL data = null;
            switch (this.SelectedType) 
            {
                case ModelCMDHandler.ePrimTyp.None:
                    break;
                case ModelCMDHandler.ePrimTyp.Box:
                    // Prism sizes come from PrismDim, the copy last taken from PrismXYZ, not from
                    // PrismXYZ itself.
                    data = new DataHandling.EditorData.ElementAdditionData.PrimitiveSTL(PrismDim.X, PrismDim.Y, PrismDim.Z);
                    break;
                case ModelCMDHandler.ePrimTyp.Cylinder:
                    data = new DataHandling.EditorData.ElementAdditionData.PrimitiveSTL(DValue, HValue);
                    break;
                case ModelCMDHandler.ePrimTyp.Sphere:
                    data = new DataHandling.EditorData.ElementAdditionData.PrimitiveSTL(DSValue);
                    break;
                default:
                    break;
            }
            // Validate returns true in every case and does not test the sizes; the positive-size
            // rules are in CheckValidity.
            FColl.Ask.pSetAdditionData(new DataHandling.EditorData.ElementAdditionData(data));
            return true;
        }

        /// <summary>
        /// Checks if user inputs are valid
        /// </summary>
        /// <returns>user inputs valid</returns>
        public bool CheckValidity() 
        {
            // Example: a cylinder with DValue 4 and HValue 0 gives false, and None or any other
            // type also gives false.
            switch (this.SelectedType) 
            {
                case ModelCMDHandler.ePrimTyp.Box:
                    return (PrismDim.X > 0 && PrismDim.Y > 0 && PrismDim.Z > 0);
                case ModelCMDHandler.ePrimTyp.Cylinder:
                    return (DValue > 0 && HValue > 0);
                case ModelCMDHandler.ePrimTyp.Sphere:
                    return DSValue > 0;
                case ModelCMDHandler.ePrimTyp.None:
                default:
                    break;

            }
            return false;
        }

        #region EventHandling

        private void TextBox_KeyDown(object sender, KeyEventArgs e) 
        {
            // Enter pushes the typed text into the bound source at once; Escape reuses the
            // lost-focus handler to throw away the edit.
            if (e.Key == Key.Return) 
            {
                // The sender is cast without a check, so this handler must only be attached to
                // TextBox controls.
                TextBox t = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;
                BindingExpression binding = BindingOperations.GetBindingExpression(t, prop);
                if (binding != null) 
                    binding.UpdateSource();
            }
            else if (e.Key == Key.Escape) 
            {
                // The null event argument is never read by TextBox_LostFocus.
                this.TextBox_LostFocus(sender, null);
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e) 
        {
            TextBox t = (TextBox)sender;
            DependencyProperty prop = TextBox.TextProperty;
            BindingExpression binding = BindingOperations.GetBindingExpression(t, prop);
            // UpdateTarget rewrites the text from the bound source value, so text not yet pushed
            // to the source is discarded.
            if (binding != null) 
                binding.UpdateTarget();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e) 
        {
            TextBox tb = (TextBox)sender;
            // The change block groups the replacements made below into one edit while the handler
            // runs.
            using (tb.DeclareChangeBlock()) 
            {
                foreach (TextChange change in e.Changes) 
                {
                    // Deletions add no text and need no replacement.
                    if (change.AddedLength == 0) 
                    {
                        continue;
                    }
                    // Selecting only the inserted range limits the replacement to new text.
                    // Example: pasting "2,5" into an empty box selects those three characters,
                    // which become "2.5".
                    tb.Select(change.Offset, change.AddedLength);
                    if (tb.SelectedText.Contains(','))
                       tb.SelectedText = tb.SelectedText.Replace(',', '.');

                    // The caret goes back to the end of the inserted text; each comma becomes one
                    // period, so the length is unchanged and the offsets of later changes stay
                    // valid.
                    tb.Select(change.Offset + change.AddedLength, 0);
                }
            }
        }



        private void ShapeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) 
        {
            // The cast expects ShapeCBox items; a null SelectedItem, as when the selection is
            // cleared, makes item.Shape throw NullReferenceException.
            ShapeCBox item = (ShapeCBox)((ComboBox)sender).SelectedItem;
            this.SelectedType = item.Shape;
        }

        private void PrismXYZ_ValueChanged(ChangedValue iChanged) 
        {
            // iChanged is not used; all three values are read each time.
            this.PrismDim = PrismXYZ.GetValues();
        }



        #endregion

        /// <summary>
        /// Returns the name given to Init; it is null before Init runs.
        /// </summary>
        public override string ToString() 
        {
            return ItemName;
        }

        #region Event trigger

        public int ID { get ; private set; }

        public string ItemName { get; private set; }

        private void OnOperationRequest(OpEventArgs e) 
        {
            if (this.OpRequest != null )
                this.OpRequest( this, e );
        }

        #endregion

        #region IArrowItem Interface

        public event EventHandler OpRequest;

        public object ParentItem { get; set; }

        public object ChildItem { get; set; }

        public void Retreat() 
        { }

        #endregion

    }
}
