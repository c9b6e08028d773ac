/*
 * Editor panel for a six-part pose: three linear rows X, Y and Z and three rotational rows A, B
 * and C, each backed by a CoordinateSetterData object. Init must run first. It builds the rows,
 * puts them in CoordList for display and in CoordVals for lookup by axis, and wires the repeat
 * timer. Pressing a step button moves its row once and keeps moving it on each timer tick until
 * the mouse is released, and Return in a text box commits the typed text. Both paths raise
 * TextChanged with all six current values, while Update writes a pose from outside without raising
 * it.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.DataHandling;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaktionslogik für PositionSetter.xaml
    /// </summary>
    public partial class PositionSetter : UserControl, IEditorControl
    {

        #region FIELDS

        /// <summary>
        /// Timer für Fortlaufende Verschiebung
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Background);

        /// <summary>
        /// Tick Counter für beschleunigtes Verschieben
        /// </summary>
        private int fTickCounter = 0;

        /// <summary>
        /// Koordinateten
        /// </summary>
        private Dictionary<eAxis, CoordinateSetterData> CoordVals;

        /// <summary>
        /// Inkrementwert + Achse für fortlaufende Verschiebung
        /// </summary>
        private KeyValuePair<CoordinateSetterData, double> IncrDown;

        /// <summary>
        /// Backing delegate of the TextChanged event. It is null while nobody subscribes, and then
        /// EventTextChangedFire does nothing.
        /// </summary>
        private tTextChanged eTextChanged;

        #endregion FIELDS

        #region MEMBERS

        #region PUBLIC

        #endregion PUBLIC

        #endregion MEMBERS

        #region PROPERTIES

        #region PRIVATE

        /// <summary>
        /// Zugriffsfunktion auf Tick-Counter mit umsetzung der Intervall-Logik
        /// </summary>
        private int TickCounter
        {
            get => fTickCounter;
            set
            {
                fTickCounter = value;
                // Only the values 0 and 3 change the timer. StopTimer sets 0 before every press,
                // which gives 300 ms, and the third tick switches to 100 ms. Traced from one
                // press: one step at once, further steps at about 300, 600 and 900 ms, then every
                // 100 ms. Higher counts keep 100 ms.
                if (fTickCounter == 0)
                    timer.Interval = TimeSpan.FromMilliseconds(300);
                if (fTickCounter == 3)
                    timer.Interval = TimeSpan.FromMilliseconds(100);
            }
        }

        #endregion PRIVATE

        #endregion PROPERTIES

        #region PROPERTY-HELPER

        #region PROPERTY-DEPENDENCIES

        #region FontSizeM

        /// <summary>
        /// Komplette Schriftgröße
        /// </summary>
        public double FontSizeM
        {
            get { return (double)this.GetValue(FontSizeMProperty); }
            set { this.SetValue(FontSizeMProperty, value); }
        }

        /// <summary>
        /// Font size for the whole panel, default 12.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(double), typeof(PositionSetter),
            new PropertyMetadata(12.0));

        #endregion FontSizeM

        #region CoordList

        /// <summary>
        /// Koordinatenliste
        /// </summary>
        public ObservableCollection<object> CoordList
        {
            get { return (ObservableCollection<object>)this.GetValue(CoordListProperty); }
            set { this.SetValue(CoordListProperty, value); }
        }

        /// <summary>
        /// Rows shown by the panel. Init replaces the default collection with the six rows in the
        /// order X, Y, Z, A, B, C.
        /// </summary>
        public static readonly DependencyProperty CoordListProperty =
            DependencyProperty.Register("CoordList", typeof(ObservableCollection<object>), typeof(PositionSetter),
            new PropertyMetadata(new ObservableCollection<object>()));

        #endregion CoordList

        #endregion PROPERTY-DEPENDENCIES

        #endregion PROPERTY-HELPER

        #region OTHER-FUNCTIONS

        #region OWN-FUNCTIONS

        #region PUBLIC

        /// <summary>
        /// Textbox
        /// </summary>
        /// <param name="sender">Event auslösendes Objekt</param>
        /// <param name="e">Event-Aargument</param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the typed text. UpdateSource pushes the text box content into its
            // binding source before the event is raised, so EventTextChangedFire reads the new
            // value. Other keys are left to the text box.
            if (e.Key == Key.Return)
            {
                TextBox tb = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;
                BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
                binding?.UpdateSource();

                // The text box's DataContext is expected to be a CoordinateSetterData row. Its
                // axis is reported as the changed one, and all six values are sent.
                var item = (CoordinateSetterData)tb.DataContext;
                EventTextChangedFire(item.AxName);
            }
        }
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            DependencyProperty prop = TextBox.TextProperty;
            BindingExpression binding = BindingOperations.GetBindingExpression(tb, prop);
            // When the box loses focus, the text is read again from the binding source, so the box
            // shows the source value.
            binding?.UpdateTarget();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            // Edits inside the change block are reported together when the block ends. The
            // follow-up call for the replacement finds no comma, so the handler does not loop.
            using (tb.DeclareChangeBlock())
            {
                foreach (TextChange tChange in e.Changes)
                {
                    // Deletions add no characters and are skipped.
                    if (tChange.AddedLength == 0)
                        continue;

                    // Selects only the inserted characters and turns each comma into a dot, so
                    // typing "1,5" ends as "1.5". Text outside the insertion is untouched, and the
                    // caret is then placed after the insertion.
                    tb.Select(tChange.Offset, tChange.AddedLength);
                    if (tb.SelectedText.Contains(','))
                        tb.SelectedText = tb.SelectedText.Replace(',', '.');
                    tb.Select(tChange.Offset + tChange.AddedLength, 0);
                }
            }
        }

        private void LargeNegIncrBtn_Down(object sender, RoutedEventArgs e)
        {
            // StopTimer first ends any earlier repeat and resets the interval to 300 ms. One step
            // is then applied at once, the row and signed step are kept in IncrDown for
            // Timer_Tick, and the repeat starts. The other three press handlers differ only in the
            // step used.
            StopTimer();
            var item = ((Button)sender).DataContext as CoordinateSetterData;
            MoveIncr(item, -item.LargeIncr);
            IncrDown = new KeyValuePair<CoordinateSetterData, double>(item, -item.LargeIncr);
            timer.Start();
        }
        private void SmallNegIncrBtn_Down(object sender, RoutedEventArgs e)
        {
            StopTimer();
            var item = ((Button)sender).DataContext as CoordinateSetterData;
            MoveIncr(item, -item.SmallIncr);
            IncrDown = new KeyValuePair<CoordinateSetterData, double>(item, -item.SmallIncr);
            timer.Start();
        }
        private void SmallPosIncrBtn_Down(object sender, RoutedEventArgs e)
        {
            StopTimer();
            var item = ((Button)sender).DataContext as CoordinateSetterData;
            MoveIncr(item, item.SmallIncr);
            IncrDown = new KeyValuePair<CoordinateSetterData, double>(item, item.SmallIncr);
            timer.Start();
        }
        private void LargePosIncrBtn_Down(object sender, RoutedEventArgs e)
        {
            StopTimer();
            var item = ((Button)sender).DataContext as CoordinateSetterData;
            MoveIncr(item, item.LargeIncr);
            IncrDown = new KeyValuePair<CoordinateSetterData, double>(item, item.LargeIncr);
            timer.Start();
        }

        private void IncrBtn_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ends the repeat. The empty pair has a null row and a step of 0, which Timer_Tick
            // treats as nothing pressed.
            StopTimer();
            IncrDown = new KeyValuePair<CoordinateSetterData, double>();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // A zero step, from the empty pair or from a row with a zero increment, makes the tick
            // do nothing. Otherwise the step is repeated and the counter advanced, which speeds up
            // the interval at the third tick.
            if (IncrDown.Value != 0)
            {
                MoveIncr(IncrDown.Key, IncrDown.Value);
                TickCounter++;
            }
        }

        #endregion PUBLIC

        #endregion OWN-FUNCTIONS

        #region DELEGATES-EVENT

        #region PUBLIC

        /// <summary>
        /// Handler signature: the axis that caused the change and a TransformCalc built from all
        /// six row values.
        /// </summary>
        public delegate void tTextChanged(eAxis changedAx, TransformCalc newVal);

        /// <summary>
        /// Koordinatenwert verändert.
        /// </summary>
        public event tTextChanged TextChanged
        {
            add { eTextChanged += value; }
            remove { eTextChanged -= value; }
        }

        private void EventTextChangedFire(eAxis changedAx)
        {
            // Values are read in the order X, Y, Z, A, B, C, the same order GetVals uses.
            // CoordVals must already exist, so a subscribed handler must not be triggered before
            // Init.
            if (eTextChanged != null)
            {
                var transf = new TransformCalc(CoordVals[eAxis.X].Value, CoordVals[eAxis.Y].Value, CoordVals[eAxis.Z].Value,
                                               CoordVals[eAxis.A].Value, CoordVals[eAxis.B].Value, CoordVals[eAxis.C].Value);
                eTextChanged(changedAx, transf);
            }
        }

        #endregion PUBLIC

        #endregion DELEGATES-EVENT

        #endregion OTHER-FUNCTIONS

        #region FUNKTIONEN

        #region PUBLIC

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PositionSetter()
        {
            // InitializeComponent only loads the XAML; Init sets up the rows and the timer later.
            InitializeComponent();
        }

        /// <summary>
        ///  Initialisierung
        /// </summary>
        /// <param name="iSmallIncrLin">Kleiner-Inkrement Linear</param>
        /// <param name="iBigIncrLin">Großer-Inkrement Linear</param>
        /// <param name="iSmallIncrRot">Kleiner-Inkrement Rotation</param>
        /// <param name="iBigIncrRot">Großer-Inkrement Rotation</param>
        public void Init(double iSmallIncrLin, double iBigIncrLin,
                         double iSmallIncrRot, double iBigIncrRot)
        {

            // Linear rows take the linear steps and keep IsLinear true. Rotational rows pass false
            // and take the rotational steps. Every row starts at Value 0.
            CoordinateSetterData xAx = new CoordinateSetterData(eAxis.X, iSmallIncrLin, iBigIncrLin);
            CoordinateSetterData yAx = new CoordinateSetterData(eAxis.Y, iSmallIncrLin, iBigIncrLin);
            CoordinateSetterData zAx = new CoordinateSetterData(eAxis.Z, iSmallIncrLin, iBigIncrLin);
            CoordinateSetterData aAx = new CoordinateSetterData(eAxis.A, iSmallIncrRot, iBigIncrRot, false);
            CoordinateSetterData bAx = new CoordinateSetterData(eAxis.B, iSmallIncrRot, iBigIncrRot, false);
            CoordinateSetterData cAx = new CoordinateSetterData(eAxis.C, iSmallIncrRot, iBigIncrRot, false);

            // The same six objects go into CoordList for the bound view and into CoordVals for
            // lookup by axis, so a change made through either is seen by both.
            CoordList = new ObservableCollection<object>() { xAx, yAx, zAx, aAx, bAx, cAx };

            CoordVals = new Dictionary<eAxis, CoordinateSetterData>()
            {
                {eAxis.X, xAx },
                {eAxis.Y, yAx },
                {eAxis.Z, zAx },
                {eAxis.A, aAx },
                {eAxis.B, bAx },
                {eAxis.C, cAx }
            };

            // Starting interval of 500 ms. Each press calls StopTimer before starting the timer,
            // which resets it to 300 ms, so the repeat runs at 300 ms from the first press on.
            timer.Interval = TimeSpan.FromMilliseconds(500);
            timer.Tick += new EventHandler(Timer_Tick);
        }
        /// <summary>
        /// Anzeige aktualisieren.
        /// </summary>
        /// <param name="iMat">Transformationsmatrix</param>
        public void Update(matH4 iMat)
        {
            // Converts the matrix with TransformCalc.MatrToRpy and writes the result into the
            // rows. SetVals does not raise TextChanged, so a pose set from outside is not reported
            // back. Its return value is not used here.
            TransformCalc trans = TransformCalc.MatrToRpy(iMat);
            SetVals(trans);
        }

        #endregion PUBLIC

        #region PRIVATE

        /// <summary>
        /// Alle Werte als TransformCalc erhalten
        /// </summary>
        /// <returns>Berechneter TCP</returns>
        private TransformCalc GetVals()
        {
            // Builds a TransformCalc from the current row values in the order X, Y, Z, A, B, C.
            return new TransformCalc(CoordVals[eAxis.X].Value, CoordVals[eAxis.Y].Value, CoordVals[eAxis.Z].Value,
                                     CoordVals[eAxis.A].Value, CoordVals[eAxis.B].Value, CoordVals[eAxis.C].Value);
        }
        /// <summary>
        /// Alle TCP-Werte setzen
        /// </summary>
        /// <param name="iTC">TCP-Werte</param>
        /// <returns>True-wenn sie sich von den alten unterscheiden</returns>
        private bool SetVals(TransformCalc iTC)
        {
            // Compares the new pose with the current rows using the inequality operator of
            // TransformCalc. Only when they differ are the six values written, one by one from X
            // to C.
            var retVal = iTC != GetVals();
            if (retVal)
            {
                CoordVals[eAxis.X].Value = iTC.X;
                CoordVals[eAxis.Y].Value = iTC.Y;
                CoordVals[eAxis.Z].Value = iTC.Z;
                CoordVals[eAxis.A].Value = iTC.A;
                CoordVals[eAxis.B].Value = iTC.B;
                CoordVals[eAxis.C].Value = iTC.C;
            }
            return retVal;
        }
        /// <summary>
        /// Timer für fortlaufende Verschiebung stoppen
        /// </summary>
        private void StopTimer()
        {
            // Stops the repeat and, through the TickCounter setter, resets the interval to 300 ms
            // for the next press.
            timer.Stop();
            TickCounter = 0;
        }
        /// <summary>
        /// Inkrement verschieben
        /// </summary>
        private void MoveIncr(CoordinateSetterData cs, double incr)
        {
            // Adds the signed step with no limit or wrap-around, then reports the row's axis
            // together with all six values.
            cs.Value += incr;
            EventTextChangedFire(cs.AxName);
        }

        #endregion PRIVATE

        #endregion FUNKTIONEN
    }
}
