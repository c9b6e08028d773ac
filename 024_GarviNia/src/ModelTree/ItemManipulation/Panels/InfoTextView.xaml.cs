/*
 * Shows a status message with a detail line, coloured by feedback type. Set updates the text,
 * takes the brush from a fixed type-to-colour table and can start a five-second timer. When the
 * timer ticks, Clear blanks the main message and resets the colour but leaves the detail line.
 * Every Set call stops a running timer first, so a new message restarts the countdown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace GarviNia.ModelTree.ItemManipulation.Panels
{
    /// <summary>
    /// Interaction logic for InfoTextView.xaml
    /// </summary>
    public partial class InfoTextView : UserControl, IEditorControl
    {
        public static readonly DependencyProperty InfoTextProperty =
         DependencyProperty.Register("InfoText", typeof(String), typeof(InfoTextView), new PropertyMetadata(""));

        public static readonly DependencyProperty InfoDetailProperty =
            DependencyProperty.Register("InfoDetail", typeof(String), typeof(InfoTextView), new PropertyMetadata(""));

        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Brush), typeof(InfoTextView), new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(Double), typeof(InfoTextView), new PropertyMetadata(12.0));

        /// <summary>
        /// A DispatcherTimer ticks on the thread that owns the control, so Timer_Tick can set
        /// dependency properties directly.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Background);
        /// <summary>
        /// Covers four feedback types; a type missing from this table makes the indexer throw
        /// KeyNotFoundException in Set.
        /// </summary>
        private Dictionary<eFeedbackType, Brush> TextColors = new Dictionary<eFeedbackType, Brush>() { 
            { eFeedbackType.NotDefined , Brushes.Black },
            { eFeedbackType.Error, Brushes.Red },
            { eFeedbackType.Success, Brushes.Green },
            { eFeedbackType.Information, Brushes.DarkBlue }
        };
        
        public String InfoText
        {
            get { return (String)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
        }

        public String InfoDetail
        {
            get { return (String)GetValue(InfoDetailProperty); }
            set { SetValue(InfoDetailProperty, value); }
        }

        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public Double FontSizeM
        {
            get { return (Double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public InfoTextView()
        {
            InitializeComponent();

            timer.Interval = TimeSpan.FromSeconds(5);
            timer.Tick += new EventHandler(Timer_Tick);
        }

        /// <summary>
        /// A null iMsg or iDetail keeps the previous text, while an empty string clears it. With
        /// timerOn false, the message stays until the next Set or Clear.
        /// </summary>
        public void Set(eFeedbackType type, String iMsg, String iDetail, Boolean timerOn)
        {
            if (iMsg != null) { InfoText = iMsg; }
            if (iDetail != null) { InfoDetail = iDetail; }
            Color = TextColors[type];

            if (timer.IsEnabled) { timer.Stop(); }
            if (timerOn) { timer.Start(); }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            Clear();
            // Stopping here makes the timer fire once per Set rather than every five seconds.
            timer.Stop();
        }

        public void Clear()
        {
            InfoText = "";
            // InfoDetail is not reset here, so the detail line outlives the cleared message.
            Color = TextColors[eFeedbackType.NotDefined];
        }
    }
}
