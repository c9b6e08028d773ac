/*
 * Shows three numeric entries whose meaning comes from the axis tags passed to Init, so one
 * control can edit any three of X, Y, Z, A, B, C. Init stores an eAxis in each editor's Tag and
 * uses the axis name as its label. GetValues builds a TransformCalc by writing each entry into the
 * component its tag names; SetValues reads those components back into the entries. When an editor
 * reports a change, ValueChanged carries that editor's axis and a full snapshot from GetValues.
 * Init must run before the other methods or any editor change, because they unbox Tag as eAxis.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for CoordView.xaml
    /// </summary>
    public partial class CoordView : UserControl, IEditorControl
    {
        /// <summary>
        /// The ChangedValue pairs the axis that changed with the whole current TransformCalc.
        /// </summary>
        public delegate void tValueChanged(ChangedValue iChanged);

        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(Double), typeof(CoordView), new PropertyMetadata(12.0));

        /// <summary>
        /// Holds the first editor's number, which belongs to whatever axis that editor was tagged
        /// with, not always X.
        /// </summary>
        public static readonly DependencyProperty XvalueProperty =
            DependencyProperty.Register("Xvalue", typeof(Double), typeof(CoordView), new PropertyMetadata(0.0));

        public static readonly DependencyProperty YvalueProperty =
            DependencyProperty.Register("Yvalue", typeof(Double), typeof(CoordView), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ZvalueProperty =
            DependencyProperty.Register("Zvalue", typeof(Double), typeof(CoordView), new PropertyMetadata(0.0));

        /// <summary>
        /// Label for the first editor, filled by Init with the axis name.
        /// </summary>
        public static readonly DependencyProperty XTextProperty =
            DependencyProperty.Register("XText", typeof(String), typeof(CoordView), new PropertyMetadata(""));

        public static readonly DependencyProperty YTextProperty =
            DependencyProperty.Register("YText", typeof(String), typeof(CoordView), new PropertyMetadata(""));

        public static readonly DependencyProperty ZTextProperty =
            DependencyProperty.Register("ZText", typeof(String), typeof(CoordView), new PropertyMetadata(""));

        public Double FontSizeM
        {
            get { return (Double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public Double Xvalue
        {
            get { return (Double)GetValue(XvalueProperty); }
            set { SetValue(XvalueProperty, value); }
        }

        public Double Yvalue
        {
            get { return (Double)GetValue(YvalueProperty); }
            set { SetValue(YvalueProperty, value); }
        }

        public Double Zvalue
        {
            get { return (Double)GetValue(ZvalueProperty); }
            set { SetValue(ZvalueProperty, value); }
        }

        public String XText
        {
            get { return (String)GetValue(XTextProperty); }
            set { SetValue(XTextProperty, value); }
        }

        public String YText
        {
            get { return (String)GetValue(YTextProperty); }
            set { SetValue(YTextProperty, value); }
        }

        public String ZText
        {
            get { return (String)GetValue(ZTextProperty); }
            set { SetValue(ZTextProperty, value); }
        }

        private tValueChanged eValueChanged;

        public event tValueChanged ValueChanged
        {
            add { eValueChanged += value; }
            remove { eValueChanged -= value; }
        }

        public Boolean ValidateOnLostFocus { get; set; } = false;

        public CoordView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender's Tag identifies the axis, so the same handler serves all three editors.
        /// </summary>
        private void TextBox_ValueChanged(EditorTextBox sender)
        {
            EventValueChangedFire(new ChangedValue((eAxis)sender.Tag, GetValues()));
        }

        /// <summary>
        /// Example: Init(eAxis.A, eAxis.B, eAxis.C) makes the first editor edit A and show the
        /// label "A".
        /// </summary>
        public void Init(eAxis iFirstTag, eAxis iSecondTag, eAxis iThirdTag)
        {
            X.Tag = iFirstTag;
            Y.Tag = iSecondTag;
            Z.Tag = iThirdTag;

            XText = iFirstTag.ToString();
            YText = iSecondTag.ToString();
            ZText = iThirdTag.ToString();
        }

        /// <summary>
        /// Components not tagged on any editor keep whatever the parameterless TransformCalc
        /// constructor gives them. Example: tags A, B, C with values 10, 20, 30 give A=10, B=20,
        /// C=30 and leave X, Y, Z at those defaults.
        /// </summary>
        public TransformCalc GetValues()
        {
            TransformCalc coords = new TransformCalc();

            // If two editors share a tag, the later call wins, so the Z editor overrides Y, which
            // overrides X.
            GetCoords((eAxis)X.Tag, Xvalue, ref coords);
            GetCoords((eAxis)Y.Tag, Yvalue, ref coords);
            GetCoords((eAxis)Z.Tag, Zvalue, ref coords);


            return coords;
        }

        public void SetValues(TransformCalc iValues)
        {
            // Each editor's value comes from the component named by its tag; a None tag sets it to
            // 0.
            Xvalue = GetCoordVal((eAxis)X.Tag, iValues);
            Yvalue = GetCoordVal((eAxis)Y.Tag, iValues);
            Zvalue = GetCoordVal((eAxis)Z.Tag, iValues);
        }

        /// <summary>
        /// Builds a full new TransformCalc with one component replaced and hands it back through
        /// ref, so successive calls build up the result.
        /// </summary>
        private void GetCoords(eAxis iTag, Double iVal, ref TransformCalc rCoord)
        {
            switch (iTag)
            {
                case eAxis.X:
                    rCoord = new TransformCalc(iVal, rCoord.Y, rCoord.Z, rCoord.A, rCoord.B, rCoord.C);
                    break;
                case eAxis.Y:
                    rCoord = new TransformCalc(rCoord.X, iVal, rCoord.Z, rCoord.A, rCoord.B, rCoord.C);
                    break;
                case eAxis.Z:
                    rCoord = new TransformCalc(rCoord.X, rCoord.Y, iVal, rCoord.A, rCoord.B, rCoord.C);
                    break;
                case eAxis.A:
                    rCoord = new TransformCalc(rCoord.X, rCoord.Y, rCoord.Z, iVal, rCoord.B, rCoord.C);
                    break;
                case eAxis.B:
                    rCoord = new TransformCalc(rCoord.X, rCoord.Y, rCoord.Z, rCoord.A, iVal, rCoord.C);
                    break;
                case eAxis.C:
                    rCoord = new TransformCalc(rCoord.X, rCoord.Y, rCoord.Z, rCoord.A, rCoord.B, iVal);
                    break;
                // None and any unlisted value leave rCoord as it was.
                case eAxis.None:
                    break;
                default:
                    break;
            }
        }

        private Double GetCoordVal(eAxis iTag, TransformCalc iTC)
        {
            switch (iTag)
            {
                case eAxis.X:
                    return iTC.X;
                case eAxis.Y:
                    return iTC.Y;
                case eAxis.Z:
                    return iTC.Z;
                case eAxis.A:
                    return iTC.A;
                case eAxis.B:
                    return iTC.B;
                case eAxis.C:
                    return iTC.C;
                case eAxis.None:
                    break;
            }
            // Reached for None or any unlisted tag.
            return 0;
        }

        private void EventValueChangedFire(ChangedValue iChanged)
        {
            // Nothing is raised when there are no subscribers.
            if (eValueChanged != null) { eValueChanged(iChanged); }
        }
    }
}
