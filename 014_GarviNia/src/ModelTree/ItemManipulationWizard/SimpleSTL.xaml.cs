/*
 * A WPF control for choosing a primitive shape and entering its dimensions, which it returns as a
 * PrimitiveSTL. Init must be called first: it creates the XYZ coordinate editor and fills the
 * shape list. Prism sizes reach PrismDim through the editor's ValueChanged event. Cylinder and
 * sphere sizes are held in the DValue, HValue and DSValue dependency properties. CheckValidity and
 * GetDimensions both switch on SelectedType, so a new shape must be added to both. The text box
 * handlers commit on Enter, revert on Escape or lost focus, and turn typed commas into dots.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using static GarviNia.ModelTree.DataHandling.ModelCMDHandler;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    public partial class SimpleSTL : UserControl, IMenuItemUI, IEditorControl
    {
        /// <summary>
        /// Replaced only in PrismXYZ_ValueChanged. CheckValidity and GetDimensions read this copy
        /// rather than the editor itself.
        /// </summary>
        private TransformCalc PrismDim { get; set; } = new TransformCalc();

        /// <summary>
        /// The default font size is 12.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(SimpleSTL), new PropertyMetadata(12.0));
        public SimpleSTL()
        {
            InitializeComponent();
        }

        public ePrimTyp SelectedType
        {
            get => (ePrimTyp)GetValue(SelectedTypeProperty);
            set => SetValue(SelectedTypeProperty, value);
        }

        public static readonly DependencyProperty SelectedTypeProperty =
        DependencyProperty.Register("SelectedType", typeof(ePrimTyp), typeof(SimpleSTL));

        #region Dimensions

        public CoordView PrismXYZ
        {
            get => (CoordView)GetValue(PrismXYZProperty);
            set => SetValue(PrismXYZProperty, value);
        }

        public static readonly DependencyProperty PrismXYZProperty =
            DependencyProperty.Register("PrismXYZ", typeof(CoordView), typeof(SimpleSTL));
 
        public double DValue
        {
            get { return (double)GetValue(DValueProperty); }
            set { SetValue(DValueProperty, value); }
        }

        public static readonly DependencyProperty DValueProperty =
            DependencyProperty.Register("DValue", typeof(double), typeof(SimpleSTL), new PropertyMetadata(0.0));

        public double HValue
        {
            get { return (double)GetValue(HValueProperty); }
            set { SetValue(HValueProperty, value); }
        }

        public static readonly DependencyProperty HValueProperty =
            DependencyProperty.Register("HValue", typeof(double), typeof(SimpleSTL), new PropertyMetadata(0.0));

        public double DSValue
        {
            get { return (double)GetValue(DSValueProperty); }
            set { SetValue(DSValueProperty, value); }
        }

        public static readonly DependencyProperty DSValueProperty =
            DependencyProperty.Register("DSValue", typeof(double), typeof(SimpleSTL), new PropertyMetadata(0.0));
        #endregion

        #region Classes
        public class ShapeCBox
        {
            /// <summary>
            /// Each instance carries its own label map. ToString throws for an enum value that has
            /// no entry here.
            /// </summary>
            public readonly Dictionary<ePrimTyp, string> shapeToString = new
                Dictionary<ePrimTyp, string>()
            {
                 {ePrimTyp.None, "-"},
                 {ePrimTyp.Box, "Prism"},
                 {ePrimTyp.Cylinder, "Cylinder"},
                 {ePrimTyp.Sphere, "Sphere"}
            };

            public ShapeCBox(ePrimTyp iVal)
            { Shape = iVal; }
            public ePrimTyp Shape { get; set; }

            public override string ToString()
            {
                return shapeToString[Shape];
            }
        }
        #endregion

        public ObservableCollection<ShapeCBox> CBoxSrc
        {
            get { return (ObservableCollection<ShapeCBox>)GetValue(CBoxSrcProperty); }
            set { SetValue(CBoxSrcProperty, value); }
        }

        public static readonly DependencyProperty CBoxSrcProperty =
            DependencyProperty.Register("CBoxSrc", typeof(ObservableCollection<ShapeCBox>), typeof(SimpleSTL));

        public double FontSizeM
        {
            get => (double)GetValue(FontSizeMProperty);
            set => SetValue(FontSizeMProperty, value);
        }


        #region IMenuItemUI
        public event EditorPath.tOpRequestUI OpRequestUI;
        #endregion

        #region IEditorControl
        public void Init()
        {
            PrismXYZ = new CoordView();
            PrismXYZ.Init(eAxis.X, eAxis.Y, eAxis.Z);
            PrismXYZ.ValueChanged += PrismXYZ_ValueChanged;
            PrismXYZ.ValidateOnLostFocus = true;
            PrismXYZ.Focusable = false;
            // Only Box is offered, although the methods below also handle Cylinder and Sphere.
            CBoxSrc = new ObservableCollection<ShapeCBox>
            {
                new ShapeCBox(ePrimTyp.Box)
            };
            // Selecting the first entry is what sets SelectedType, through
            // ShapeCombo_SelectionChanged.
            shapeCombo.SelectedIndex = 0;
        }
        #endregion

        #region Interface
        public bool CheckValidity()
        {
            switch (SelectedType)
            {
                case ePrimTyp.None:
                    return false;
                case ePrimTyp.Box:
                    // Every dimension must be strictly positive. For example, a 10 × 5 × 0 prism
                    // is invalid.
                    return PrismDim.X > 0 && PrismDim.Y > 0 && PrismDim.Z > 0;
                case ePrimTyp.Cylinder:
                    return DValue > 0 && HValue > 0;
                case ePrimTyp.Sphere:
                    return DSValue > 0;
                default:
                    return false;
            }
        }
        public DataHandling.EditorData.ElementAdditionData.PrimitiveSTL GetDimensions()
        {
            // Stays null for None or an unknown type, so callers should check CheckValidity first.
            DataHandling.EditorData.ElementAdditionData.PrimitiveSTL iRet = null;
            switch (SelectedType)
            {
                case ePrimTyp.None:
                    break;
                case ePrimTyp.Box:
                    iRet = new DataHandling.EditorData.ElementAdditionData.PrimitiveSTL(PrismDim.X, PrismDim.Y, PrismDim.Z);
                    break;
                case ePrimTyp.Cylinder:
                    iRet = new DataHandling.EditorData.ElementAdditionData.PrimitiveSTL(DValue, HValue);
                    break;
                case ePrimTyp.Sphere:
                    iRet = new DataHandling.EditorData.ElementAdditionData.PrimitiveSTL(DSValue);
                    break;
                default:
                    break;
            }
            return iRet;
        }
        #endregion

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter pushes the text to the bound source at once.
            if (e.Key == Key.Return)
            {
                TextBox iBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;
                BindingExpression binding = BindingOperations.GetBindingExpression(iBox, prop);
                if (binding != null) { binding.UpdateSource(); }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape reuses the lost-focus handler, passing null event args, to reload the
                // bound value.
                TextBox_LostFocus(sender, null);
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox iBox = (TextBox)sender;
            DependencyProperty prop = TextBox.TextProperty;
            BindingExpression binding = BindingOperations.GetBindingExpression(iBox, prop);
            // Reloads the text from the bound source, discarding anything not yet committed.
            if (binding != null) { binding.UpdateTarget(); }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // The change block groups the replacements below into one edit. The follow-up change
            // they cause contains no comma, so the handler stops there.
            using (textBox.DeclareChangeBlock())
            {
                foreach (TextChange change in e.Changes)
                {
                    if (change.AddedLength == 0)
                    {
                        continue;
                    }

                    // Each inserted range is selected and its commas are replaced by dots of the
                    // same length, so later offsets stay correct. For example, pasting "1,5" gives
                    // "1.5".
                    textBox.Select(change.Offset, change.AddedLength);
                    if (textBox.SelectedText.Contains(','))
                        textBox.SelectedText = textBox.SelectedText.Replace(',', '.');
                    // Puts the caret back just after the inserted text.
                    textBox.Select(change.Offset + change.AddedLength, 0);
                }
            }
        }

        private void ShapeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Casts without a null check, so a cleared selection would throw here.
            ShapeCBox iShape = (ShapeCBox)((ComboBox)sender).SelectedItem;
            SelectedType = iShape.Shape;
        }

        private void PrismXYZ_ValueChanged(Command.ChangedValue iChanged)
        {
            // Takes a fresh set of values from the coordinate editor after any axis changes.
            PrismDim = PrismXYZ.GetValues();
        }
    }
}
