/*
 * Holds the state of one coordinate row of the position editor: its axis, whether it is linear or
 * rotational, its small and large step sizes, its current value and the captions for the name
 * label and the four step buttons. The constructor fixes the axis, kind and step sizes, and their
 * private setters keep them unchanged afterwards. The captions and Value are dependency
 * properties, so bindings can read and write them. Value is the only property with a change
 * callback.
 */
using GarviNia.ModelTree.DataHandling;
using System.Windows;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Datenklasse für PositionSetter.
    /// Noch nicht für externen Gebrauch, bei Koordinateneingabe (Sensoren, Gelenke)
    /// gut verwendbar
    /// </summary>
    class CoordinateSetterData : DependencyObject
    {
        #region PROPERTIES

        #region PUBLIC

        /// <summary>
        /// Set only by the constructor; PositionSetter passes false for the A, B and C rows and
        /// keeps the default of true for X, Y and Z.
        /// </summary>
        public bool IsLinear { get; private set; } = true;

        /// <summary>
        /// Unit suffix for display: empty for linear rows and a degree sign for rotational rows.
        /// </summary>
        private string MeasUnit
        {
            get
            {
                return IsLinear ? "" : "°";
            }
        }

        /// <summary>
        /// Axis this row edits. PositionSetter reports it as the changed axis, and the constructor
        /// uses its name as the default NameText.
        /// </summary>
        public eAxis AxName { get; private set; } = eAxis.None;

        /// <summary>
        /// Step that the single-arrow buttons add or subtract. It is stored in fSmallIncr, set only
        /// by the constructor and not checked for sign or zero.
        /// </summary>
        public double SmallIncr
        {
            get { return fSmallIncr; }
            private set { fSmallIncr = value; }
        }

        /// <summary>
        /// Step for the double-arrow buttons, stored in fLargeIncr and fixed by the constructor in
        /// the same way.
        /// </summary>
        public double LargeIncr
        {
            get { return fLargeIncr; }
            private set { fLargeIncr = value; }
        }

        #endregion PUBLIC

        #endregion PROPERTIES

        #region PROPERTY-HELPER

        #region PROPERTY-DEPENDENCIES

        #region NameText

        /// <summary>
        /// Row caption. The constructor sets it to the enum member name of the axis, for example
        /// "X" for eAxis.X.
        /// </summary>
        public string NameText
        {
            get { return (string)GetValue(NameTextProperty); }
            set { SetValue(NameTextProperty, value); }
        }

        public static readonly DependencyProperty NameTextProperty =
            DependencyProperty.Register("NameText", typeof(string), typeof(CoordinateSetterData),
                                        new PropertyMetadata(""));

        #endregion NameText

        #region NegLargeIncrText

        /// <summary>
        /// Caption of the large negative step button, default "&lt;&lt;". The other three step
        /// captions follow the same pattern with "&lt;", "&gt;" and "&gt;&gt;".
        /// </summary>
        public string NegLargeIncrText
        {
            get { return (string)GetValue(NegLargeIncrTextProperty); }
            set { SetValue(NegLargeIncrTextProperty, value); }
        }

        public static readonly DependencyProperty NegLargeIncrTextProperty =
            DependencyProperty.Register("NegLargeIncrText", typeof(string), typeof(CoordinateSetterData),
                                        new PropertyMetadata("<<"));

        #endregion NegLargeIncrText

        #region NegSmallIncrText

        public string NegSmallIncrText
        {
            get { return (string)GetValue(NegSmallIncrTextProperty); }
            set { SetValue(NegSmallIncrTextProperty, value); }
        }

        public static readonly DependencyProperty NegSmallIncrTextProperty =
            DependencyProperty.Register("NegSmallIncrText", typeof(string), typeof(CoordinateSetterData),
                                        new PropertyMetadata("<"));

        #endregion NegSmallIncrText

        #region PosSmallIncrText

        public string PosSmallIncrText
        {
            get { return (string)GetValue(PosSmallIncrTextProperty); }
            set { SetValue(PosSmallIncrTextProperty, value); }
        }

        public static readonly DependencyProperty PosSmallIncrTextProperty =
            DependencyProperty.Register("PosSmallIncrText", typeof(string), typeof(CoordinateSetterData),
                                        new PropertyMetadata(">"));

        #endregion PosSmallIncrText

        #region PosLargeIncrText

        public string PosLargeIncrText
        {
            get { return (string)GetValue(PosLargeIncrTextProperty); }
            set { SetValue(PosLargeIncrTextProperty, value); }
        }

        public static readonly DependencyProperty PosLargeIncrTextProperty =
            DependencyProperty.Register("PosLargeIncrText", typeof(string), typeof(CoordinateSetterData),
                                        new PropertyMetadata(">>"));

        #endregion PosLargeIncrText

        #region Value

        /// <summary>
        /// Current coordinate as a plain double with no range check. Bindings, SetVals in
        /// PositionSetter and the step buttons through MoveIncr all write it.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(CoordinateSetterData),
                                        new PropertyMetadata(0.0, new PropertyChangedCallback(OnValuePropertyChanged)));

        /// <summary>
        /// Runs after each change of Value and receives the new value in e.NewValue.
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            CoordinateSetterData item = source as CoordinateSetterData;
            double value = (double)e.NewValue;
            item.Value = value;
        }

        #endregion Value

        #endregion PROPERTY-DEPENDENCIES

        #endregion PROPERTY-HELPER

        #region OTHER-FUNCTIONS

        #region OWN-FUNCTIONS

        #region PUBLIC



        #endregion PUBLIC

        #region PRIVATE



        #endregion PRIVATE

        #endregion OWN-FUNCTIONS

        #endregion OTHER-FUNCTIONS



        #region MEMBERS

        #region PRIVATE

        /// <summary>
        /// Backing fields for SmallIncr and LargeIncr; they stay zero until the constructor assigns
        /// them.
        /// </summary>
        double fSmallIncr = 0;
        double fLargeIncr = 0;
        #endregion PRIVATE

        #endregion MEMBERS

        #region FUNKTIONEN

        #region PUBLIC

        /// <summary>
        /// The fixed axis data is set before Value, so the Value callback already sees a complete
        /// object. With the default defVal of 0, which equals the registered default, the effective
        /// value does not change and no change callback fires.
        /// </summary>
        public CoordinateSetterData(eAxis iAxis, double iSmallIncr, double iBigIncr, bool iIsLinear = true, double defVal = 0)
        {
            AxName = iAxis;
            NameText = AxName.ToString();
            IsLinear = iIsLinear;
            SmallIncr = iSmallIncr;
            LargeIncr = iBigIncr;
            Value = defVal;
        }

        #endregion PUBLIC

        #endregion FUNKTIONEN
    }
}
