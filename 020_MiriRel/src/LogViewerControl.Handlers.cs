/*
 * Runs the interaction and layout side of a log viewer control. It forwards wheel scrolling to the
 * text viewer and the time diagram, and lays out the date labels, navigation buttons, a row of ten
 * buttons, the viewer and the diagram in proportion to the control's size. It keeps a date range
 * in TickFrom and TickTo, set from the month calendar or from the day, week and month presets, and
 * those presets then reload through LogFromFile. Refresh picks its source from strLogFile and
 * iLastMode. SetLoad must run first: it sets resizeable, and only after that does OnResize re-run
 * MoveControls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Handle mouse wheel down or up movements in the event viewer. This must be done in the parent class.
        /// </summary>
        public void MouseWheelEvent(MouseEventArgs e , int Clicks , int Delta)
        {
            // The wheel event carries an X position relative to the parent, so the control's own
            // Left and then the diagram's Left are subtracted. For example, e.X 300, Left 100 and
            // a diagram Left of 5 give 195 inside the diagram.
            int left = 0;
            if(parentPanel != null)
                left = Left;


           // Each target is checked on its own, so when the viewer and the diagram are both
           // visible they both scroll.
           if (velretorViewer1 != null && velretorViewer1.Visible)
           {
               velretorViewer1.ScrollWheel(Clicks, Delta);
           }
           if (timeLogDiagram != null && timeLogDiagram.Visible)
           {
               timeLogDiagram.ScrollWheel(e.X - left-timeLogDiagram.Left, Clicks , Delta);
           }
        }
        /// <summary>
        /// Called from OnHandleDestroyed. It drops the parent references, then disposes and nulls
        /// editbox and labelbox. MoveControls reads both of those, so layout must not run after
        /// this call.
        /// </summary>
        public void DisposeControl()
        {
            parentForm = null;
            parentPanel = null;
            parentControl = null;

            if (editbox != null)
                editbox.Dispose();
            editbox = null;


            if (labelbox != null)
                labelbox.Dispose();
            labelbox = null;

            if (LogFilesByTime != null)
                LogFilesByTime.Clear();

            if (EnumLogFilesByTime != null)
                EnumLogFilesByTime.Dispose();
        }

        public void ControlActiv()
        {
            if(velretorViewer1 != null)
                velretorViewer1.Active = true;
        }
        public void ControlDeActiv()
        {
            if (velretorViewer1 != null)
                velretorViewer1.Active = false;
        }


        /// <summary>
        /// Layout runs only once SetLoad has set resizeable, and only when the size really changed.
        /// saveSize is updated before MoveControls, so a repeated resize to the same size is
        /// ignored.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (resizeable && saveSize != Size)
            {

                saveSize = Size;             
                 MoveControls();

                // The scroll bar is recalculated for the new viewer height only when the viewer
                // already holds lines.
                if (velretorViewer1.Lines != null && velretorViewer1.Lines.Count > 0)
                {
                    velretorViewer1.SetScrollBar();
                }
            }
            base.OnResize(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // RecreatingHandle is true while Windows Forms rebuilds the handle for the same
            // control, so cleanup runs only on real destruction. Without this check, a handle
            // rebuild would dispose child controls that are still in use.
            if (!RecreatingHandle)
            {
                iLastMode = 0;
                DisposeControl();
            }
            base.OnHandleDestroyed(e);
        }
        
        /// <summary>
        /// Initial setup: hides the diagram, copies the control font to the date labels and the
        /// viewer, and sets the default range to the last 7 days ending now.
        /// </summary>
        public void SetLoad(bool bload)
        {
            SetLabelEnabledToCalendar();
            timeLogDiagram.Visible = false;


            LDateFrom.Font = Font;
            LDateTo.Font = Font;
            velretorViewer1.Font = Font;
            LDateText.Font = Font;


            // Unlike btnWeek_Click, this start keeps the current time of day rather than snapping
            // to midnight.
            TimeSpan span = new TimeSpan(7, 0, 0, 0);
            TickFrom = DateTime.Now.Subtract(span);
            TickTo = DateTime.Now;
            LDateFrom.Text = TickFrom.ToString( TelmeDor.Language.GetDateFormat);
            LDateTo.Text =  TickTo.ToString( TelmeDor.Language.GetDateFormat);

            monthCalendar1.Visible = false;

            LDateText.Visible = false;

            // The calendar lets the user select at most 30 consecutive days.
            monthCalendar1.MaxSelectionCount = 30;

            // saveSize is taken before the first layout, and resizeable is switched on last. As a
            // result, OnResize does nothing until every control above is configured.
            saveSize = Size;
            MoveControls();

            


            resizeable = true;
        }
        /// <summary>
        /// Return applies the calendar selection to the side held in bDateFrom; SetDate ignores it
        /// while the calendar is hidden. Escape closes the calendar, its caption and its button and
        /// leaves TickFrom and TickTo unchanged.
        /// </summary>
        public void SetKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!bDateFrom)
                    SetDate(false);
                else
                    SetDate(true);
            }
            if (e.KeyCode == Keys.Escape)
            {
                LDateText.Visible = false;
                monthCalendar1.Visible = false;
                btnSetDate.Visible = false;
            }
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            SetKeyUp(e);
            base.OnKeyUp(e);
        }
        /// <summary>
        /// Stores the flag, then re-runs btn_Click with a null sender and null args.
        /// </summary>
        public void SetDateOrder(bool value)
        {
            bDateOrder = value;
            btn_Click(null, null);
        }

        /// <summary>
        /// Applies the calendar selection, the same as SetDate, but takes the side from bDateFrom
        /// and does not check whether the calendar is visible.
        /// </summary>
        private void btnSetDate_Click(object sender, EventArgs e)
        {
            LDateText.Visible = false;
            monthCalendar1.Visible = false;
            btnSetDate.Visible = false;

            // Calendar selections are whole dates at midnight, so an end at hour 0 is extended by
            // 23.99999 hours to 23:59:59.964 of that day. For example, selecting the 3rd to the
            // 5th gives 3rd 00:00 to 5th 23:59:59.964.
            bool bTime23_59 = monthCalendar1.SelectionEnd.Hour == 0;

            // A multi-day selection sets both ends. A single date sets only the side being edited,
            // and only the To side gets the end-of-day extension.
            if (monthCalendar1.SelectionStart.Date != monthCalendar1.SelectionEnd.Date)
            {
                TickFrom = monthCalendar1.SelectionStart;
                TickTo = monthCalendar1.SelectionEnd;

                if (bTime23_59)
                    TickTo = TickTo.AddHours(23.99999);

            }
            else
            {
                if (bDateFrom)
                    TickFrom = monthCalendar1.SelectionStart;
                else
                {
                    TickTo = monthCalendar1.SelectionEnd;

                    if (bTime23_59)
                        TickTo = TickTo.AddHours(23.99999);
                }

            }
            LDateFrom.Text = TickFrom.ToString( TelmeDor.Language.GetDateFormat);
            LDateTo.Text = TickTo.ToString( TelmeDor.Language.GetDateFormat);
        }
        /// <summary>
        /// Only acts while the calendar is open; from chooses which end a single-date selection
        /// replaces. Both labels are re-formatted afterwards.
        /// </summary>
        public void SetDate(bool from)
        {
            if (monthCalendar1.Visible)
            {
                LDateText.Visible = false;
                monthCalendar1.Visible = false;
                btnSetDate.Visible = false;

                bool bTime23_59 = monthCalendar1.SelectionEnd.Hour == 0;

                if (monthCalendar1.SelectionStart.Date != monthCalendar1.SelectionEnd.Date)
                {
                    TickFrom = monthCalendar1.SelectionStart;
                    TickTo = monthCalendar1.SelectionEnd;
                    if (bTime23_59)
                        TickTo = TickTo.AddHours(23.99999);
                }
                else
                {
                    if (from)
                        TickFrom = monthCalendar1.SelectionStart;
                    else
                    {
                        TickTo = monthCalendar1.SelectionEnd;
                        if (bTime23_59)
                            TickTo = TickTo.AddHours(23.99999);
                    }

                }
                LDateFrom.Text =  TickFrom.ToString( TelmeDor.Language.GetDateFormat);
                LDateTo.Text =  TickTo.ToString( TelmeDor.Language.GetDateFormat);
            }
        }

        /// <summary>
        /// Places every child control from Width and Height alone. SuspendLayout and ResumeLayout
        /// batch the many Bounds changes into one layout pass.
        /// </summary>
        private void MoveControls()
        {
            this.SuspendLayout();
            editbox.Font = Font;
            labelbox.Font = Font;

            // == label W == 
            Size sLabel = new Size(Width / 4, editbox.Height);
            // The date label width is a quarter of the control width, capped at labelbox width
            // plus 10. For example, Width 800 and a labelbox width of 150 give min(200, 160) =
            // 160.
            if (sLabel.Width > (labelbox.Width + 10))
                sLabel.Width = (labelbox.Width + 10);

            // $$$$$$$$$$$$ offset $$$$$$$$$$$$$$
            int offset = (Width - sLabel.Width - sLabel.Width) / 3;



            // Centres the date row vertically in the top tenth of the height. Height 600 with a
            // 20-pixel edit box gives (60 - 20) / 2 = 20, clamped to at least 1.
            int newtop = (Height / 10 - sLabel.Height) / 2;
            if (newtop < 1)
                newtop = 1;
            // The arrow buttons are half the label width but no wider than 60; 160 / 2 = 80
            // becomes 60.
            int w_btn = sLabel.Width / 2;
            if (w_btn > 60)
                w_btn = 60;


            // With DateToFront both dates sit at the left and both arrows at the right edge.
            // Otherwise btnBack sits at the left and the dates are centred using the three equal
            // gaps in offset. For example, 800 wide: (800 - 320) / 3 = 160, so From is at 160 and
            // To at 480.
            if (DateToFront)
            {
                btnBack.Bounds
                    = new Rectangle(Width - (w_btn * 2) - 10 - 5, newtop, w_btn, sLabel.Height);
                btnFore.Bounds = new Rectangle(Width - (btnBack.Width) - 5, newtop,
                    btnBack.Width, sLabel.Height);
                LDateFrom.Bounds = new Rectangle(2, newtop, sLabel.Width, sLabel.Height);
                LDateTo.Bounds = new Rectangle(10 + LDateFrom.Left + sLabel.Width,
                    newtop, sLabel.Width, sLabel.Height);
            }
            else
            {
                btnBack.Bounds = new Rectangle(2, newtop, w_btn, sLabel.Height);
                btnFore.Bounds = new Rectangle(Width - (btnBack.Width) - 5, newtop,
                    btnBack.Width, sLabel.Height);
                LDateFrom.Bounds
                   = new Rectangle(offset, newtop, sLabel.Width, sLabel.Height);
                LDateTo.Bounds = new Rectangle(offset + LDateFrom.Left + sLabel.Width,
                    newtop, sLabel.Width, sLabel.Height);
            }
            int offs = 2;
            // Centres a row made of one Width/10 button plus nine Width/11 buttons with 2-pixel
            // gaps. At Width 800: (800 - (2 + 18 + 720)) / 2 = 30, and the row of 80 + 9 * 72 + 18
            // = 746 spans 30 to 776.
            offset = ((Width - (2 + 9 * offs + Width / 11 * 10)) / 2);

            int th = 22;
            btn0.Bounds = new Rectangle(offset, newtop + LDateTo.Height + 2,
                Width / 10, th);

            btn1.Bounds = new Rectangle(offs + btn0.Left + btn0.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn2.Bounds = new Rectangle(offs + btn1.Left + btn1.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn3.Bounds = new Rectangle(offs + btn2.Left + btn2.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn4.Bounds = new Rectangle(offs + btn3.Left + btn3.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn5.Bounds = new Rectangle(offs + btn4.Left + btn4.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn6.Bounds = new Rectangle(offs + btn5.Left + btn5.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn7.Bounds = new Rectangle(offs + btn6.Left + btn6.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn8.Bounds = new Rectangle(offs + btn7.Left + btn7.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);
            btn9.Bounds = new Rectangle(offs + btn8.Left + btn8.Width,
                newtop + LDateTo.Height + 2, Width / 11, th);

            // View
            int offset_top = btn9.Top + btn9.Height + 3; 
            // A strip 2 pixels taller than the buttons sits under the button row, and the viewer
            // fills the rest down to 2 pixels from the bottom. At Height 600 the strip starts at
            // 67, and the viewer starts at 91 with height 507.
            LViewer.Bounds = new Rectangle(5, offset_top, Width - 10, btn9.Height+2);

            offset_top += LViewer.Height;
            velretorViewer1.Bounds = new Rectangle(5, offset_top,
                Width - 10, Height - offset_top - 2);



            // The calendar and its caption are re-centred only while the calendar is shown. The
            // confirm button always follows the calendar's current position.
            if (monthCalendar1.Visible)
            {
                // move calendar
                monthCalendar1.Location = new Point(
                    (Width - monthCalendar1.Width) / 2,
                    (Height - monthCalendar1.Height) / 2);
                LDateText.Location = new Point(
                        monthCalendar1.Left, monthCalendar1.Top - LDateFrom.Height - 10);
            }
            btnSetDate.Bounds = new Rectangle(monthCalendar1.Left,
                monthCalendar1.Top + monthCalendar1.Height + 10,
                    monthCalendar1.Width, iBtnHeight);

            if (timeLogDiagram != null)
            {

                // The diagram covers both the strip and the viewer, so when shown it overlays
                // them.
                timeLogDiagram.Bounds = new Rectangle(LViewer.Left, LViewer.Top,
                    LViewer.Width, LViewer.Height +
                        velretorViewer1.Height);
            }

            // siz is the free width between the two date labels, or between LDateTo and btnBack
            // when DateToFront is set. The refresh, month, week and day buttons share this space.
            int siz = LDateTo.Left - LDateFrom.Left - LDateFrom.Width;
            if (DateToFront)
            {
                siz = btnBack.Left - LDateTo.Left - LDateTo.Width;
                if (bDateLabelEn)
                {
                    // With bDateLabelEn the gap is cut into fifths. Refresh takes two fifths at
                    // its right end, and month, week and day each take one fifth minus 5. For
                    // example, siz 160 gives tt 30, refresh 60 wide, and the others 25 wide.
                    int tt = (siz - 10) / 5;
                    btnRefresh.Bounds = new Rectangle(btnBack.Left - (tt * 2) - 5, LDateFrom.Top,
                        (tt * 2), LDateFrom.Height);
                    btnMonth.Bounds = new Rectangle(LDateTo.Left + LDateTo.Width + 5, LDateFrom.Top,
                        tt - 5, LDateFrom.Height);
                    btnWeek.Bounds = new Rectangle(btnMonth.Left + btnMonth.Width + 5, LDateFrom.Top,
                        btnMonth.Width, LDateFrom.Height);
                    btnDay.Bounds = new Rectangle(btnWeek.Left +
                        btnWeek.Width + 5, LDateFrom.Top,
                        btnMonth.Width, LDateFrom.Height);
                }
                else
                {
                    // Here refresh spans the whole gap at y 2. Month, week and day split siz - 20
                    // into three integer widths on the date row.
                    btnRefresh.Bounds = new Rectangle(LDateTo.Left + LDateTo.Width + 5, 2,
                        siz - 10, LDateTo.Height);
                    btnMonth.Bounds = new Rectangle(LDateTo.Left + LDateTo.Width + 5, LDateTo.Top,
                        (siz - 20) / 3, LDateTo.Height);
                    // #### try correct as integer #######
                    int ii = (siz - 20) - 3 * btnMonth.Width;
                    // The integer division leaves a remainder of 0 to 2 pixels. When it is 2, week
                    // and day each shift one pixel right to use it. For example, siz 160 gives
                    // widths of 46 and a remainder of 2, so day ends at 475.
                    if (ii > 1)
                    {
                        ii = 1;
                        btnWeek.Bounds = new Rectangle(btnMonth.Left + btnMonth.Width + 1 + 5, LDateFrom.Top,
                            btnMonth.Width, LDateFrom.Height);
                    }
                    else
                    {
                        btnWeek.Bounds = new Rectangle(btnMonth.Left + btnMonth.Width + 5, LDateFrom.Top,
                            btnMonth.Width, LDateFrom.Height);
                    }

                    btnDay.Bounds = new Rectangle(btnWeek.Left + btnWeek.Width + ii + 5, LDateFrom.Top,
                        btnMonth.Width, LDateFrom.Height);
                }
            }
            else
            {
                if (bDateLabelEn)
                {
                    int tt = (siz - 10) / 5;
                    btnRefresh.Bounds = new Rectangle(LDateTo.Left - (tt * 2) - 5, LDateFrom.Top,
                        (tt * 2), LDateFrom.Height);
                    btnMonth.Bounds = new Rectangle(LDateFrom.Left + LDateFrom.Width + 5, LDateFrom.Top,
                        tt - 5, LDateFrom.Height);
                    btnWeek.Bounds = new Rectangle(btnMonth.Left + btnMonth.Width + 5, LDateFrom.Top,
                        btnMonth.Width, LDateFrom.Height);
                    btnDay.Bounds = new Rectangle(btnWeek.Left +
                        btnWeek.Width + 5, LDateFrom.Top,
                        btnMonth.Width, LDateFrom.Height);
                }
                else
                {
                    // The same refresh, month, week and day placement as above, but measured from
                    // the right edge of LDateFrom.
                    btnRefresh.Bounds = new Rectangle(LDateFrom.Left + LDateFrom.Width + 5, 2,
                       siz - 10, LDateFrom.Height);
                    btnMonth.Bounds = new Rectangle(LDateFrom.Left + LDateFrom.Width + 5, LDateFrom.Top,
                        (siz - 20) / 3, LDateFrom.Height);
                    int ii = (siz - 20) - 3 * btnMonth.Width;
                    // Spreads a 2-pixel remainder of the three-way split, as in the DateToFront
                    // branch.
                    if (ii > 1)
                    {
                        ii = 1;
                        btnWeek.Bounds = new Rectangle(btnMonth.Left + btnMonth.Width + 1 + 5, LDateFrom.Top,
                            btnMonth.Width, LDateFrom.Height);
                    }
                    else
                    {
                        btnWeek.Bounds = new Rectangle(btnMonth.Left + btnMonth.Width + 5, LDateFrom.Top,
                            btnMonth.Width, LDateFrom.Height);
                    }

                    btnDay.Bounds = new Rectangle(btnWeek.Left + btnWeek.Width + ii + 5, LDateFrom.Top,
                        btnMonth.Width, LDateFrom.Height);
                }
            }



            this.ResumeLayout();
        }

        private void LViewer_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the strip above the viewer calls ScrollSetPos with -1.
            velretorViewer1.ScrollSetPos(-1);
        }
      
        private void LDateFrom_GotFocus(object sender, EventArgs e)
        {
            SetFocus();
        }
        /// <summary>
        /// Hands focus away from the date labels. The viewer call comes second, so when both the
        /// calendar and the viewer are visible, the viewer ends up focused.
        /// </summary>
        private void SetFocus()
        {
            if (monthCalendar1 != null && monthCalendar1.Visible)
                monthCalendar1.Focus();

            if (velretorViewer1 != null && velretorViewer1.Visible)
                velretorViewer1.Focus();
        }
        private void LDateText_Click(object sender, EventArgs e)
        {
            // nothing
        }

     

        private void LDateText_GotFocus(object sender, EventArgs e)
        {
   
        }
       
 
       
        private void LDateText_DoubleClick(object sender, EventArgs e)
        {
            // nothing
        }

         private void LDateTo_GotFocus(object sender, EventArgs e)
        {
            SetFocus();
        }
       
        /// <summary>
        /// Event code 1 marks the From label and 2 the To label, and the bool marks a double click.
        /// Single clicks are reported only while the calendar is open; double clicks are always
        /// reported.
        /// </summary>
        private void LDateFrom_Click(object sender, EventArgs e)
        {
            if (monthCalendar1.Visible && _eventClick!=null)
                _eventClick(1, false, new EventArgs());
        }
        private void LDateFrom_DoubleClick(object sender, EventArgs e)
        {
            if (_eventClick != null)
                _eventClick(1, true, new EventArgs());
        }
        private void LDateTo_Click(object sender, EventArgs e)
        {
            if (monthCalendar1.Visible && _eventClick != null)
                _eventClick(2, false, new EventArgs());
        }
        private void LDateTo_DoubleClick(object sender, EventArgs e)
        {
            if (_eventClick != null)
                _eventClick(2, true, new EventArgs());
        }

         private void monthCalendar1_KeyUp(object sender, KeyEventArgs e)
        {

        }
        private void ClientPanel_GotFocus(object sender, EventArgs e)
        {
            // nothing
        }








        private void btnFore_DoubleClick(object sender, EventArgs e)
        {
            CallDiagramDraw(true);
        }
        private void btnFore_Click(object sender, EventArgs e)
        {
            CallDiagramDraw(true);
        }
        private void btnBack_DoubleClick(object sender, EventArgs e)
        {
            CallDiagramDraw(false);
        }
        private void btnBack_Click(object sender, EventArgs e)
        {
            CallDiagramDraw(false);
        }

        /// <summary>
        /// Cycles the view among three states: viewer only, diagram, and diagram with circle. Fore
        /// moves viewer to diagram (when VisibleCircle is already false), then diagram to diagram
        /// with circle, then back to viewer. Back runs the reverse: viewer to diagram with circle,
        /// to diagram, to viewer. The listener is then sent event code 4.
        /// </summary>
        private void CallDiagramDraw(bool bfore)
        {
            if (bfore)
            {
                if (!timeLogDiagram.Visible)
                {
                    timeLogDiagram.Visible = true;
                }
                else
                {
                    if (!timeLogDiagram.VisibleCircle)
                    {
                        timeLogDiagram.VisibleCircle = true;
                    }
                    else
                    {
                        timeLogDiagram.Visible = false;
                        timeLogDiagram.VisibleCircle = false;
                        // Leaving the diagram re-shows the viewer and its strip; this method never
                        // hides them.
                        velretorViewer1.Visible = true;
                        LViewer.Visible = true;
                    }
                }

            }else
            {
                if (timeLogDiagram.Visible)
                {
                    if (timeLogDiagram.VisibleCircle)
                    {
                        timeLogDiagram.VisibleCircle = false;
                    }
                    else
                    {
                        timeLogDiagram.Visible = false;
                        velretorViewer1.Visible = true;
                        LViewer.Visible = true;
                    }
                }
                else
                {
                    timeLogDiagram.Visible = true;
                    timeLogDiagram.VisibleCircle = true;
                }
            }
            if (_eventClick != null)
                _eventClick(4, false, new EventArgs());
        }



        /// <summary>
        /// Presets set iLastMode to 1 and clear strLogFile, so a later refresh reloads by time
        /// range rather than from a file. Day runs from today's midnight to now.
        /// </summary>
        private void btnDay_Click(object sender, EventArgs e)
        {
            iLastMode = 1;
            strLogFile = null;
            DateTime tiFrom = DateTime.Now;
            TickFrom = new DateTime(tiFrom.Year, tiFrom.Month, tiFrom.Day,0,0,0);
            TickTo = DateTime.Now;
            LDateFrom.Text =  TickFrom.ToString( TelmeDor.Language.GetDateFormat);
            LDateTo.Text =  TickTo.ToString( TelmeDor.Language.GetDateFormat);
            LogFromFile(false);

        }

        private void btnWeek_Click(object sender, EventArgs e)
        {
            iLastMode = 1;
            strLogFile = null;
            // Week starts at midnight seven days ago; the month preset below uses 30 days the same
            // way.
            TimeSpan span = new TimeSpan(7, 0, 0, 0);
            TickFrom = DateTime.Now.Subtract(span);
            TickFrom = new DateTime(TickFrom.Year, TickFrom.Month, TickFrom.Day, 0,0,0);
            TickTo = DateTime.Now;
            LDateFrom.Text =  TickFrom.ToString( TelmeDor.Language.GetDateFormat);
            LDateTo.Text =  TickTo.ToString( TelmeDor.Language.GetDateFormat);
            LogFromFile(false);
        }

        private void btnMonth_Click(object sender, EventArgs e)
        {
            iLastMode = 1;
            strLogFile = null;
            TimeSpan span = new TimeSpan(30, 0, 0, 0);
            TickFrom = DateTime.Now.Subtract(span);
            TickFrom = new DateTime(TickFrom.Year, TickFrom.Month, TickFrom.Day, 0, 0, 0);
            TickTo = DateTime.Now;
            LDateFrom.Text =  TickFrom.ToString( TelmeDor.Language.GetDateFormat);
            LDateTo.Text =  TickTo.ToString( TelmeDor.Language.GetDateFormat);
            LogFromFile(false);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh reloads from the last source. An imported file wins, then mode 3 reads the
            // current state, and otherwise the time range is reloaded.
            SetViewBasicControl(false);

            if (strLogFile != null)
            {
                FileImport(strLogFile,true);
            }
            else
            {
                if (iLastMode == 3)
                {
                    GetStateCurrentBin();
                }
                else
                {
                    // A reversed range, with TickFrom after TickTo, skips the reload without any
                    // message.
                    if (TickFrom <= TickTo)
                        LogFromFile(false);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
