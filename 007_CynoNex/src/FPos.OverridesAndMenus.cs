/*
 * Handles the interactive side of a channel's position window. A value typed into an end-position
 * row becomes a G-code block for SetNewBlock, and two extra rows write channel parameters instead.
 * Menu commands write check states into the per-view flag array IntPostype[IntPosValue], indexed 0
 * to 6, and then refresh captions, units, softkey texts and which axis text boxes can be edited.
 * The mouse and key overrides move the split between the panels and scroll whichever of PosAbs,
 * PosRemaind or PosEnd the current flags make active. Settings are stored through
 * base.SetFormProperties under numeric keys: 1 for the split ratio, 2 for the current-value
 * column, 8 for the combined rest display, and 10 upward for row visibility. DisposeAll and
 * OnClosed detach the handlers and release the controls and menu items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiriRel;
using CalraDor;
using AlnoTo.Parameters;
using AlnoTo.Measure;
using AlnoTo.Channel;
using TelmeDor;

namespace CynoNex
{
	/// <summary>
	/// Summary description for FPos.
	/// </summary>
	public partial class FPos : TouchForm
	{
        #region Events, Verarbeitung vom Anzeigeelement

        /// <summary>
        /// Aufruf von änderung der Position.
        /// </summary>
        /// <param name="LocalAxisIndex">kanalspezifischen Achsindex.</param>
        /// <param name="ValueSet">der neuWert als Visibletext</param>
        /// <param name="strValSet">der neuWert als Realtext</param>
		private void PosEnd_EventTextBoxEnter(int LocalAxisIndex,double ValueSet,string strValSet,System.ComponentModel.CancelEventArgs e)// NC-B-Setup
		{
            // Robot channels take no position entry here. Setting Cancel on the event arguments
            // reports the rejection back to the raising control, and nothing is sent.
            if (Params.Channel[base.ChannelIndex].Type==Params.FormTypeEnum.Robot)
            {
                e.Cancel=true;
                return;
            }

            try
			{
                if (LocalAxisIndex<0)
                {
                    Exception ex=new Exception("Invalid Value");
                }

                // Local indexes 100 and 101 are not axes but two extra rows, the same
                // pseudo-indexes that misubonoff_EventUp stores after the axis keys. Their value
                // goes into a channel parameter instead of a motion block, and the method returns
                // before any G-code is built.
                if((LocalAxisIndex==100)||(LocalAxisIndex==101))
                {
                    uint Item=3207;// Schnittgeschwindigkeit
                    if (LocalAxisIndex==101)
                    {
                        Item=3211;// Maximaldrehzahl
                    }

                    // Only a plain number is forwarded as a parameter; text containing '#' is
                    // dropped for these rows. The channel is passed one-based, and a decimal comma
                    // is replaced by a point, so 12,5 under a German culture is sent as "12.5".
                    if (strValSet.IndexOf("#") == -1)
                    {
                        this.softkeyForm.SetParamsValue(Item, base.ChannelIndex + 1, ValueSet.ToString().Replace(",", "."));
                    }
                    
                    return;
                }

                // The channel-local index is mapped twice. The global index selects the entry in
                // RelPosOffset, and the origin index selects the configured display name. Either
                // can come back as -1, and each is checked separately below.
                int GlobalAxisIndex = Positions.CalGlobalAxisIndex(LocalAxisIndex, base.ChannelIndex);
                int AxisOriginIndex = Positions.CalGlobalAxisOriginIndex(LocalAxisIndex, base.ChannelIndex);

                // This placeholder name stays in use when no origin axis is found; the block is
                // still built as long as the global index is valid.
                string strAxis="xx";
                if (AxisOriginIndex > -1)
                {
                    strAxis=Params.Axis[AxisOriginIndex].DispName1;
                }

                if(GlobalAxisIndex>-1)
				{
					// Flag 2 is the relative view. The stored relative offset of this axis is
					// subtracted from the typed number: entering 10 with an offset of 2.5 yields
					// 7.5. Only ValueSet is changed, so '#' or 'I' inputs taken verbatim from
					// strValSet are not shifted.
					if(this.IntPostype[this.IntPosValue][2])
					{
						ValueSet=ValueSet-this.RelPosOffset[GlobalAxisIndex];
					}

                    // The block starts as a rapid move "G0 " plus the axis name. Names longer than
                    // one character need '=' before the value, so axis X gives "G0 X7.5" and axis
                    // C1 gives "G0 C1=7.5".
                    string ToSend="G0 "+strAxis;
                    if(strAxis.Length>1)
                    {
                        ToSend+="=";
                    }

                    // Text containing '#' or 'I' is appended exactly as typed. Only other input is
                    // formatted from the numeric ValueSet, with the comma turned into a point.
                    if(strValSet.IndexOf("#")>-1)
                    {
                        ToSend+=strValSet;	
                    }
                    else if(strValSet.IndexOf("I")>-1)
                    {
                        ToSend+=strValSet;
                    }
                    else
                    {
                        ToSend+=ValueSet.ToString().Replace(",",".");
                    }

					// In the machine view (flag 0) and the relative view (flag 2), the block is
					// prefixed with G53, the G-code for a move in machine coordinates, for example
					// "G53 G0 X7.5". In the other views it is sent without a prefix.
					if (this.IntPostype[this.IntPosValue][0] || this.IntPostype[this.IntPosValue][2])
					{
					    ToSend="G53 "+ToSend;
					}

                    string newErrMessage="";
                    // SetNewBlock signals failure with a negative return code and fills
                    // newErrMessage, which is then shown to the operator. A zero or positive code
                    // gives no feedback here.
                    int ErrorCode=Programs.SetNewBlock(ToSend,base.ChannelIndex,ref newErrMessage);
				    if(ErrorCode<0)
				    {
					    VELRETORMessageBox.Show(this,newErrMessage);
				    }
				}
			}
            catch (Exception eErr)
			{
				// Aufruf des Messagefensters.
                string strErr=Config.GetMemoryException(eErr);
                // Any exception while building or sending the block is both logged through
                // CMessages with a "Pos: " prefix and shown in a message box under the localized
                // invalid-value text.
                CMessages.SetMsgFromCSharp(0, 9, 902, 0x0b, 0, 0, 0, "Pos: "+strErr);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value+"\r\n"+strErr); 
			}
		}

        /// <summary>
        /// Restzielanzeige wird neu zentriert.
        /// </summary>
        private void PosRemaind_EventFontReSize(Font iFont, object sender) 
        {
            //Restzielanzeige wird neu zentriert.
            if (this.miposend.Checked || this.miposdis.Checked)
            {
				// The gap is the space between the right edge of a control's text box and the
				// right edge of the control. It is taken from PosEnd when only the end display is
				// on, and from PosRemaind when the rest display is on.
				int trennerMitte = 0;
				if (!this.miposdis.Checked)	
				{
					trennerMitte = this.PosEnd.Width - this.PosEnd.TextBoxSize.Left - this.PosEnd.TextBoxSize.Width;
				}
				else
				{
					trennerMitte = this.PosRemaind.Width - this.PosRemaind.TextBoxSize.Left - this.PosRemaind.TextBoxSize.Width;
				}
				// Only the rest-distance label moves, shifted left by the gap. For example,
				// PosRemaind.Left 200 with a gap of 12 puts the label at x 188 on the top line.
				if (this.miposdis.Checked)
				{
					this.PosRemaindText.Location = new Point(this.PosRemaind.Left - trennerMitte, 0);
				}
            }
        }

        #endregion

        /// <summary>
        /// DropDown-Box für Aktuellenwerte wird ausgeblendet.
        /// </summary>
        public override void SetFocusControlToForm()
        {
            // The work-number drop-down is hidden before focus is handed back to the form. The
            // null check covers the case where the combo box was never created.
            if (this.comboWorkNr != null)
            {
                if (this.comboWorkNr.Visible)
                {
                    this.comboWorkNr.Visible = false;
                }
            }
            base.SetFocusControlToForm();
        }

        /// sprachanpassung
        /// <summary>
        /// Sprache ändern
        /// </summary>
        protected override void SetLanguageModified()
        {
            // The menu texts are refreshed from the localized strings in COffset_Language. G40 and
            // "Auto G53" further down are fixed labels that do not change with the language.
            this.miclearrelpos.Text = COffset_Language.WindowPosclearrelpos;
            this.miclearrelposnull.Text = COffset_Language.WindowPosrelposnull;

            // Robot channels label the Cartesian item with the PosRoot text plus "Position"
            // instead of the absolute-position text; the same choice is repeated for the caption
            // below.
            if (Params.Channel[base.ChannelIndex].Type!=Params.FormTypeEnum.Robot)
            {
                this.miposcar.Text = COffset_Language.Absolut_position;
            }
            else
            {
                this.miposcar.Text = COffset_Language.PosRoot+" "+COffset_Language.Position;                
            }
            this.miposprog.Text = COffset_Language.PosProg + " " + COffset_Language.Position;      
            
            this.miposdis.Text = COffset_Language.WindowPosdis;
            this.miposend.Text = COffset_Language.WindowPosend;
            this.miposmach.Text = COffset_Language.WindowPosmach;
            this.miposnew.Text = COffset_Language.WindowPosnew;
            this.miposrel.Text = COffset_Language.WindowPosrel;
            this.miposset.Text = COffset_Language.WindowPosset;
            
            this.miposWrkpc.Text = COffset_Language.WindowPosWrkpc;
            this.misubposcurr.Text = COffset_Language.WindowPosSubcurr;
            this.misubposonoff.Text = COffset_Language.WindowPosSubonoff;

            this.misubposrest.Text = COffset_Language.WindowPosSubrest;
            this.misubpossetblt.Text = COffset_Language.WindowPosSubsetblt;
            this.misubpossetclt.Text = COffset_Language.WindowPosSubsetclt;
            this.misubpossetfont.Text = COffset_Language.WindowPosSubsetfont;
            this.misubpossetmlt.Text = COffset_Language.WindowPosSubsetmlt;
            this.misubpossetslt.Text = COffset_Language.WindowPosSubsetslt;
            this.misubvisH.Text = COffset_Language.WindowPosSubHValue;
            this.misubvisRot.Text = COffset_Language.WindowPosSubRotValue;
            this.misubnoformat.Text = COffset_Language.Dist_ToGo_NoFormat;
            
            this.miposG40.Text = "G40";
            this.miAutoChangeMach.Text = "Auto G53";

            
            // This default caption applies until loading has finished. After that it is replaced
            // by one derived from the current flags.
            this.Caption = COffset_Language.Absolut_position;
            // Before GetAfterLoad reports true, the flags and position labels are left alone, so
            // only the default caption is set.
            if (base.GetAfterLoad())
            {
                // When none of the machine, Cartesian or relative flags is set, the caption comes
                // from flag 5 or flag 6, falling back to absolute. The chain below then overrides
                // it with priority 0, then 1, then 2; for example, flags 0 and 2 both set give the
                // machine caption.
                if (this.IntPostype[this.IntPosValue][0] == false && this.IntPostype[this.IntPosValue][1] == false && this.IntPostype[this.IntPosValue][2] == false)
                {
                    if (this.IntPostype[this.IntPosValue][5] == true)
                    {
                        strCap = COffset_Language.WindowPosWrkpc;
                    }
                    else if (this.IntPostype[this.IntPosValue][6] == true)
                    {
                        strCap = COffset_Language.PosProg + " " + COffset_Language.Position;
                    }
                    else
                    {
                        strCap = COffset_Language.Absolut_position;
                    }
                }
                
                if (this.IntPostype[this.IntPosValue][0] == true)
                {
                    strCap = COffset_Language.Mach_position;
                }
                else if (this.IntPostype[this.IntPosValue][1] == true)
                {
                    if (Params.Channel[base.ChannelIndex].Type != Params.FormTypeEnum.Robot)
                    {
                        strCap = COffset_Language.Absolut_position;
                    }
                    else
                    {
                        strCap = COffset_Language.PosRoot + " " + COffset_Language.Position;
                    }
                }
                else if (this.IntPostype[this.IntPosValue][2] == true)
                {
                    strCap = COffset_Language.Rel_position;
                }

                // strPlane is appended only to the window caption. The label above PosAbs gets the
                // bare strCap.
                this.Caption = strCap+strPlane;
                this.PosAbsText.Text = strCap;
                this.PosRemaindText.Text = COffset_Language.Dist_ToGo;
                this.PosEndText.Text = COffset_Language.End_Pos;
            }

            base.SetLanguageModified();

        }
	
		/// <summary>
		/// Mausrad scrollt die Endpositionsanzeige.
		/// </summary>
		public override void MouseWheelEvent(System.Windows.Forms.MouseEventArgs e, int Clicks, int Delta) 
		{
			// The wheel always scrolls the end-position display, whichever display kind is
			// currently active.
			this.PosEnd.ScrollWheel(Clicks,Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		#region Dispose

        /// <summary>
        /// Die Resourcen, die genutzt werden, freigeben. 
        /// </summary>
        protected override void DisposeAll()
        {
            // The offsets and the font dialog are released first. Then DisposeControls runs on the
            // three displays, their handlers and the menu handlers are detached, and the labels
            // and menu items are disposed before the base class is called.
            this.RelPosOffset=null;
            if (velretorFontDialog1 != null)
            {
                velretorFontDialog1.Dispose();
            }

            this.velretorFontDialog1=null;

            // AbsPos is emptied before its reference is dropped. The three display controls below
            // are used without a null check, so they must still exist when DisposeAll runs.
            if (this.AbsPos != null)
            {
		        this.AbsPos.Clear();
            }
            this.AbsPos = null;

            this.PosAbs.DisposeControls();
            this.PosRemaind.DisposeControls();
            this.PosEnd.DisposeControls();

            // Each removal builds a new delegate from the same method and instance. .NET delegate
            // equality compares target and method, so this removes the subscription made earlier.
            this.Activated -=new EventHandler(this.FPos_Activated);
            this.PosAbs.EventVScrollValue -=new TelmeDor.QuataVelControl.EventVScrollValueDelegate(this.EventVScrollValue);
            this.PosRemaind.EventVScrollValue -=new TelmeDor.QuataVelControl.EventVScrollValueDelegate(this.EventVScrollValue);
            this.PosEnd.EventVScrollValue -=new TelmeDor.QuataVelControl.EventVScrollValueDelegate(this.EventVScrollValue);

            // The label click handlers are removed before the labels themselves are disposed
            // further down.
            this.PosAbsText.Click -=new System.EventHandler(this.Label_Click);
            this.PosRemaindText.Click -= new System.EventHandler(this.Label_Click);
            this.PosEndText.Click -=new System.EventHandler(this.Label_Click);

            // PosAbs and PosEnd carry the entry events. PosEnd's enter event is the one wired to
            // PosEnd_EventTextBoxEnter above.
            this.PosAbs.EventTextBoxEnter -=new TelmeDor.QuataVelControl.EventTextBoxEnterDelegate(this.PosAbs_EventTextBoxEnter);
            this.PosAbs.EventTextBoxMove -=new TelmeDor.QuataVelControl.EventTextBoxMoveDelegate(this.EventTextBoxMove);
            this.PosAbs.EventTextBoxOpened -=new TelmeDor.QuataVelControl.EventTextBoxOpenedDelegate(this.EventTextBoxOpened);

            this.PosEnd.EventTextBoxEnter -=new TelmeDor.QuataVelControl.EventTextBoxEnterDelegate(this.PosEnd_EventTextBoxEnter);
            this.PosEnd.EventTextBoxMove -=new TelmeDor.QuataVelControl.EventTextBoxMoveDelegate(this.EventTextBoxMove);
            this.PosEnd.EventTextBoxOpened -=new TelmeDor.QuataVelControl.EventTextBoxOpenedDelegate(this.EventTextBoxOpened);

            // Each display has its own font-resize handler. PosRemaind's is
            // PosRemaind_EventFontReSize, which re-centres the rest-distance label.
            this.PosAbs.EventFontReSize -=new TelmeDor.QuataVelControl.EventFontReSizeDelegate(this.PosAbs_EventFontReSize);
            this.PosRemaind.EventFontReSize -=new TelmeDor.QuataVelControl.EventFontReSizeDelegate(this.PosRemaind_EventFontReSize);
            this.PosEnd.EventFontReSize -=new TelmeDor.QuataVelControl.EventFontReSizeDelegate(this.PosEnd_EventFontReSize);

            this.PosAbs.EventChangeLocation -=new TelmeDor.QuataVelControl.EventChangeLocationDelegate(this.PosAbs_EventChangeLocation);

            // The form's timer handler is detached before the controls it could touch are
            // disposed.
            this.TimerTick -=new TelmeDor.VELRETORFormPanel.TimerEvent(this.FPos_TimerTick);

            // The H and rotation items carry separate press and release handlers; both pairs are
            // removed here.
            this.misubvisH.EventDown -= new TelmeDor.VelretorMenuItem.EventDownDelegate(this.misubvisH_EventDown);
            this.misubvisH.EventUp -= new TelmeDor.VelretorMenuItem.EventUpDelegate(this.misubvisH_EventUp);
            this.misubvisRot.EventDown -= new TelmeDor.VelretorMenuItem.EventDownDelegate(this.misubvisRot_EventDown);
            this.misubvisRot.EventUp -= new TelmeDor.VelretorMenuItem.EventUpDelegate(this.misubvisRot_EventUp);


            // The labels and menu items are disposed explicitly, one after another.
            this.PosAbsText.Dispose();
            this.PosRemaindText.Dispose();
            this.PosEndText.Dispose();

            this.miposnew.Dispose();
            this.miposmach.Dispose();
            this.miposcar.Dispose();
            this.miposrel.Dispose();
            this.miposdis.Dispose();
            this.miposend.Dispose();
            this.miposset.Dispose();
            this.miposG40.Dispose();
            this.miposWrkpc.Dispose();
            this.misubposrest.Dispose();
            this.misubposcurr.Dispose();
            this.misubposonoff.Dispose();
            this.miclearrelpos.Dispose();
            this.miclearrelposnull.Dispose();
            this.misubvisH.Dispose();
            this.misubvisRot.Dispose();
            this.misubpossetfont.Dispose();
            this.misubposhlp.Dispose();
            this.misubpossetslt.Dispose();
            this.misubpossetmlt.Dispose();
            this.misubpossetblt.Dispose();
            this.misubpossetclt.Dispose();
            this.miAutoChangeMach.Dispose();

            base.DisposeAll();
        }

        #endregion Dispose
        
        #region EventHandler

        // Form ist aktiv
        /// <summary>
        /// MenuItem miAutoChangeMach wird entsprechend AutoChangeMachPos aktualisiert. 
        /// </summary>
        /// <param name="e">EventArgs.</param> 
        protected override void OnActivated(EventArgs e)
        {
            // AutoChangeMachPos is static and shared by every FPos window, and
            // miAutoChangeMach_Command writes it. On activation this window's check mark is
            // brought in line with it. Softkey texts are refreshed only when
            // GetFirstMenuItem(misubposrest) returns true and a softkey form exists.
            if (FPos.AutoChangeMachPos != this.miAutoChangeMach.Checked)
            {
                this.miAutoChangeMach.Checked = FPos.AutoChangeMachPos;
                if (this.softkeyForm!=null&&this.softkeyForm.softkey!=null)
                {
                    if (this.softkeyForm.GetFirstMenuItem(this.misubposrest))
                    {
                        this.softkeyForm.softkey.ChangeText();
                    }
                }
            }
            base.OnActivated(e);
        }

        // Form wird geschlossen
        /// <summary>
        /// Event-Handler
        /// </summary>
        /// <param name="e">EventArgs</param> 
        protected override void OnClosed(EventArgs e) 
        {
            // Event bei ViewAxisList hat Änderung gemeldet
            CViewAxisList.EventViewAxisList -=new CViewAxisList.EventViewAxisListDelegate(this.CViewAxisList_EventViewAxisList);

            // Event bei RT Init hat Änderung gemeldet
            AlnoTo.Common.State.EventRTInit -=new AlnoTo.Common.State.EventRTInitDelegate(this.RtInterface_EventRTInit); 
            // Achsstatus wird aktualisiert
            AlnoTo.Measure.Axes.EventRefOk -=new AlnoTo.Measure.Axes.EventRefOkDelegate(this.RtInterface_EventRefOk);
            // These events are static. A handler left attached would keep the closed form
            // reachable and still be called, so each one is removed on close before base.OnClosed
            // runs.
            AlnoTo.Measure.Axes.EventMtnDis -=new AlnoTo.Measure.Axes.EventMtnDisDelegate(this.RtInterface_EventMtnDis);
            AlnoTo.Measure.Axes.EventAxisLock -=new AlnoTo.Measure.Axes.EventAxisLockDelegate(this.RtInterface_EventAxisLock);
            AlnoTo.Measure.Axes.EventStatus -=new AlnoTo.Measure.Axes.EventStatusDelegate(this.RtInterface_EventStatus);
            ModalInfo.EventGCode -=new AlnoTo.Channel.ModalInfo.EventGCodeDelegate(this.RtInterface_EventGCode);
            AlnoTo.Channel.State.EventOperationModes -=new AlnoTo.Channel.State.EventOperationModesDelegate(this.RtInterface_EventOperationModes);

            // Event bei RT AxisChange für Achsdiameterumschaltung hat Änderung gemeldet
            Positions.EventAxisChange -=new Positions.EventAxisChangeDelegate(this.RtInterface_EventAxisChange);
            // The axis-change and axis-description events of Positions are detached in the same
            // way.
            Positions.EventPosAxDescChange -=new Positions.EventPosAxDescDelegate(this.Positions_EventPosAxDescChange);

            // Event bei RT Emg für Positionsanzeige
            AlnoTo.Common.State.EventEmg -=new AlnoTo.Common.State.EventEmgDelegate(this.State_EventEmg);

            // Event bei RT für Achsdiameter
            AlnoTo.Measure.Axes.EventAxisDiam -=new AlnoTo.Measure.Axes.EventAxisDiamDelegate(this.RtInterface_EventAxisDiam);

            // Event für Ändern 5-Achs-Modus absolut/beim Offset hat Änderung gemeldet
            COffset.EventChange5AxFixAngleProperty -=new COffset.EventChange5AxFixAnglePropertyDelegate(this.COffset_EventChange5AxFixAngleProperty);

            base.OnClosed(e);
        }

        // erhaltetFocus
        /// <summary>
        /// Focus wird an eine offene Textbox weitergegeben.
        /// </summary>
        /// <param name="e">EventArgs.</param> 
        protected override void OnGotFocus(EventArgs e)
        {
            // Fensterfocus bekommen
            base.OnGotFocus(e);
            // When the window gains focus while an entry box is open in PosAbs or PosEnd, focus is
            // forwarded into that box. Those are the two displays miposset_Command opens entries
            // on, so PosRemaind is not checked.
            if (this.PosAbs != null)
            {
                // Fenster sichtbar, Textbox offen, dann Focus setzen
                if (this.PosAbs.TextboxOpened() == true)
                {
                    this.PosAbs.TextboxFocused();
                }
            }
            
            if (this.PosEnd != null)
            {
                // Fenster sichtbar, Textbox offen, dann Focus setzen
                if (this.PosEnd.TextboxOpened() == true)
                {
                    this.PosEnd.TextboxFocused();
                }
            }
        }


        public override void ClickFocus()
		{
            // Base click-focus handling runs only when neither entry box is open, so a click on
            // the form does not pull focus out of an open entry.
            if (this.PosAbs.TextboxOpened() == false && this.PosEnd.TextboxOpened() == false)
			{
                base.ClickFocus();
			}
        }


        // deaktiv
        /// <summary>
        /// DropDown-Box wird ausgeblendet.
        /// </summary>
        /// <param name="e">EventArgs.</param> 
        protected override void OnDeactivate(EventArgs e)
        {
            // Leaving the window clears the flag for a machine change made by mouse and hides the
            // work-number drop-down.
            this.lastMachine_ChangeByMouse = false;
            if (this.comboWorkNr != null)
            {
                if (this.comboWorkNr.Visible)
                {
                    this.comboWorkNr.Visible = false;
                }
            }
            base.OnDeactivate(e);
        }

        // Maus bewegt
        /// <summary>
        /// Cursor für Größenänderung wird gesetzt.
        /// </summary>
        /// <param name="e">EventArgs.</param> 
        protected override void OnMouseMove(MouseEventArgs e) 
        {
            // The divider is taken to sit at PosAbs.Width, compared against the pointer's screen
            // X. A distance under 2 pixels counts as a hit: with width 300, X from 299 to 301
            // shows the resize cursor and arms MouseResize.
            if (Math.Abs(Control.MousePosition.X-this.PosAbs.Width)<2) 
            {
                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32644));
                this.MouseResize=true;
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.MouseResize=false;
            }
            base.OnMouseMove(e);
        }

        // Maustaste gedrückt
		/// <summary>
		/// Größenänderung der Aufteilung wird gestartet.
		/// </summary>
		/// <param name="e">Maustaste Eventdaten.</param> 
        protected override void OnMouseDown(MouseEventArgs e) 
        {
            // A press while MouseResize is armed starts a drag by setting DivideSettings. The new
            // split is applied only on release.
            if (this.MouseResize) 
            {
                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32644)); 
                this.DivideSettings=true;
            }

            base.OnMouseDown(e);
        }

		// Maustaste lost
		/// <summary>
		/// Neue Aufteilung wird übernommen.
		/// </summary>
		/// <param name="e">Maustaste Eventdaten.</param> 
		protected override void OnMouseUp(MouseEventArgs e) 
		{
            if (this.DivideSettings) 
            {
                // The new ratio is pointer X divided by the client width minus the scroll bar
                // size, clamped to 0.30 to 0.80. For example, X 450 with width 820 and scrollsize
                // 20 gives 450/800 = 0.5625, while X 100 gives 0.125, raised to 0.30.
                this.DivideControls=(double)Control.MousePosition.X/(this.ClientSizeMain.Width-scrollsize);
                if (this.DivideControls < 0.30)
                {
                    this.DivideControls = 0.30;
                }
                if (this.DivideControls > 0.80)
                {
                    this.DivideControls = 0.80;
                }
                // The ratio is stored under key 1 as text from double.ToString, which uses the
                // current culture. MoveControls then lays the panels out with the new split.
                base.SetFormProperties(1,this.DivideControls.ToString());
                MoveControls();

                // The drag ends here, so further releases without a new press on the divider
                // change nothing.
                this.DivideSettings=false;
            }

			base.OnMouseUp(e);
		}

		// Taste losgelassen
		/// <summary>
		/// Anzeige wird gescrollt.
		/// </summary>
		/// <param name="e">Tasten Eventdaten.</param> 
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
            // Each key scrolls one display. PosAbs scrolls when neither rest (flag 3) nor end
            // (flag 4) is shown, PosRemaind when only rest is shown, and PosEnd whenever end is
            // shown. For a given set of flags exactly one branch matches, and only if that
            // display's scroll bar is visible.
            if(e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                if(this.IntPostype[this.IntPosValue][3]== false && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosAbs.VscrollVisible==true)
                    {
                        this.PosAbs.VScrollValue++;
                    }
                }
                if(IntPostype[this.IntPosValue][3]== true && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosRemaind.VscrollVisible==true)
                    {
                        this.PosRemaind.VScrollValue++;
                    }
                }
                if(this.IntPostype[this.IntPosValue][4]== true)
                {
                    if(this.PosEnd.VscrollVisible==true)
                    {
                        this.PosEnd.VScrollValue++;
                    }
                }
            }

            // Up moves the active display back by one row, using the same flag selection as Down.
            if(e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if(this.IntPostype[this.IntPosValue][3]== false && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosAbs.VscrollVisible==true)
                    {
                        this.PosAbs.VScrollValue--;
                    }
                }
                if(this.IntPostype[this.IntPosValue][3]== true && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosRemaind.VscrollVisible==true)
                    {
                        this.PosRemaind.VScrollValue--;
                    }
                }
                if(this.IntPostype[this.IntPosValue][4]== true)
                {
                    if(this.PosEnd.VscrollVisible==true)
                    {
                        this.PosEnd.VScrollValue--;
                    }
                }
            }

            // Home jumps the active display to scroll value 0.
            if(e.KeyCode == System.Windows.Forms.Keys.Home)
            {
                if(this.IntPostype[this.IntPosValue][3]== false && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosAbs.VscrollVisible==true)
                    {
                        this.PosAbs.VScrollValue=0;
                    }
                }
                if(this.IntPostype[this.IntPosValue][3]== true && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosRemaind.VscrollVisible==true)
                    {
                        this.PosRemaind.VScrollValue=0;
                    }
                }
                if(this.IntPostype[this.IntPosValue][4]== true)
                {
                    if(this.PosEnd.VscrollVisible==true)
                    {
                        this.PosEnd.VScrollValue=0;
                    }
                }
            }

            // End jumps the active display to its VScrollMaximum.
            if(e.KeyCode == System.Windows.Forms.Keys.End)
            {
                if(this.IntPostype[this.IntPosValue][3]== false && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosAbs.VscrollVisible==true)
                    {
                        this.PosAbs.VScrollValue=this.PosAbs.VScrollMaximum;
                    }
                }
                if(IntPostype[this.IntPosValue][3]== true && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosRemaind.VscrollVisible==true)
                    {
                        this.PosRemaind.VScrollValue=this.PosRemaind.VScrollMaximum;
                    }
                }
                if(this.IntPostype[this.IntPosValue][4]== true)
                {
                    if(this.PosEnd.VscrollVisible==true)
                    {
                        this.PosEnd.VScrollValue=this.PosEnd.VScrollMaximum;
                    }
                }
            }

            // Page Down (Keys.Next) advances by the count returned from GetcontrolNumber() of the
            // active display instead of by one.
            if(e.KeyCode == System.Windows.Forms.Keys.Next)
            {
                if(this.IntPostype[this.IntPosValue][3]== false && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosAbs.VscrollVisible==true)
                    {
                        this.PosAbs.VScrollValue+=this.PosAbs.GetcontrolNumber();
                    }
                }
                if(this.IntPostype[this.IntPosValue][3]== true && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosRemaind.VscrollVisible==true)
                    {
                        this.PosRemaind.VScrollValue+=this.PosRemaind.GetcontrolNumber();
                    }
                }
                if(this.IntPostype[this.IntPosValue][4]== true)
                {
                    if(this.PosEnd.VscrollVisible==true)
                    {
                        this.PosEnd.VScrollValue+=this.PosEnd.GetcontrolNumber();
                    }
                }
            }

            // Page Up (Keys.Prior) goes back by the same GetcontrolNumber() step.
            if(e.KeyCode == System.Windows.Forms.Keys.Prior)
            {
                if(this.IntPostype[this.IntPosValue][3]== false && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosAbs.VscrollVisible==true)
                    {
                        this.PosAbs.VScrollValue-=this.PosAbs.GetcontrolNumber();
                    }
                }
                if(this.IntPostype[this.IntPosValue][3]== true && this.IntPostype[this.IntPosValue][4]== false)
                {
                    if(this.PosRemaind.VscrollVisible==true)
                    {
                        this.PosRemaind.VScrollValue-=this.PosRemaind.GetcontrolNumber();
                    }
                }
                if(this.IntPostype[this.IntPosValue][4]== true)
                {
                    if(this.PosEnd.VscrollVisible==true)
                    {
                        this.PosEnd.VScrollValue-=this.PosEnd.GetcontrolNumber();
                    }
                }
            }

            base.OnKeyUp(e);
		}

		// Form-Grö0e geändert
		/// <summary>
		/// Änderung wird gemacht.
		/// </summary>
		/// <param name="e">Änderung Eventdaten.</param> 
		protected override void OnResize(EventArgs e) 
		{
			// Fenstergrö0e geändert
            if (this.PosAbs != null)
            {
                // The layout is redone only when the client size really changed. WindowSize holds
                // the last laid-out size, so repeated resize events with the same size do nothing.
                // The null check skips layout before PosAbs exists.
                if (this.WindowSize.Width != this.ClientSizeMain.Width || 
                    this.WindowSize.Height != this.ClientSizeMain.Height)
                {
                    MoveControls();

                    WindowSize=this.ClientSizeMain;
                }
            }

            base.OnResize(e);
		}

        #endregion EventHandler

        #region Events


        /// <summary>
        /// Anzeige wird neu angezeigt.
        /// </summary>
        private void SetTextBoxEnableForAxis()
        {
            // Each channel axis, local index 0 to Count-1, is mapped to its global index, and
            // SetAxisTextBoxEnable updates that row. The initial value 1 is overwritten on the
            // first pass.
            int GlobalAxisIndex = 1;
            for (int LocalAxisIndex = 0; LocalAxisIndex < AlnoTo.Channel.Positions.ChannelAxisList[base.ChannelIndex].Count; LocalAxisIndex++)
            {
                GlobalAxisIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, base.ChannelIndex);
                this.SetAxisTextBoxEnable(GlobalAxisIndex, LocalAxisIndex);
            }
        }

        /// <summary>
        /// Ein neuesFenster wird aktiviert.
        /// </summary>
        private void miposnew_Command() 
        {
            // The window id passed is -2 minus the channel index: channel 0 gives -2, channel 1
            // gives -3.
            base.EventNewWindowFire(-2 - ChannelIndex);
        }


        /// <summary>
        /// Positionsart mach_position wird gesetzt und Positionanzeige wird neu angzeigt.
        /// </summary>
        private void miposmach_Command() 
        {
            // Machine, Cartesian and relative views follow the same sequence. Clear
            // bSetMachinebyProg, copy the menu checks into the flags, apply them with
            // SetIntPostype and SetTextUnit, refresh softkey texts only while the form is active,
            // then update text box enablement.
            this.bSetMachinebyProg=false;
            // SetPosRadioBtn reads the check states of the position menu items, so the flags
            // follow whichever items are checked at this moment.
            SetPosRadioBtn(0);
            SetIntPostype();
            this.SetTextUnit();
            if (this.softkeyForm != null)
            {
                if (this.Activ == true)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
            this.SetTextBoxEnableForAxis();
        }

        /// <summary>
        /// Positionsart absolute_position wird gesetzt und Positionanzeige wird neu angzeigt.
        /// </summary>
        private void miposcar_Command() 
        {
            this.bSetMachinebyProg=false;
            SetPosRadioBtn(1);
            SetIntPostype();
            this.SetTextUnit();
            // The Cartesian view also disables the set-value menu item.
            this.miposset.Enabled = false;
            if (this.softkeyForm != null)
            {
                if (this.Activ == true)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
            this.SetTextBoxEnableForAxis();
        }

        /// <summary>
        /// Positionsart rel_position wird gesetzt und Positionanzeige wird neu angzeigt.
        /// </summary>
        private void miposrel_Command() 
        {
            this.bSetMachinebyProg=false;
            SetPosRadioBtn(2);
            SetIntPostype();
            this.SetTextUnit();
            if (this.softkeyForm != null)
            {
                if (this.Activ == true)
                {
                    this.softkeyForm.softkey.ChangeText();
                }
            }
            this.SetTextBoxEnableForAxis();
        }

		#region Rest-Anzeige

        /// <summary>
        /// öffnet 2.seite .
        /// </summary>
        public void miposdis_Command()
        {
            // When the combined rest item is checked, this command unchecks miposdis. The combined
            // item afterwards stays checked only while both end and rest items are: with both on,
            // clicking here turns rest off, and the combined item becomes false.
            if (this.misubposrest.Checked==true)
            {
                this.miposdis.Checked=false;
            }

            this.IntPostype[this.IntPosValue][3]= this.miposdis.Checked;
            this.misubposrest.Checked= this.miposend.Checked & this.miposdis.Checked;
            // Flag 3 is written before SetEndRemaind and SetIntPostype, which then apply the new
            // display layout.
            SetEndRemaind(false);
            SetIntPostype();
        }

		// Ausgabe bis Restziel
        /// <summary>
        /// ausgeben bis Restziel.
        /// </summary>
        public void miposend_Command() 
        {
            // This mirrors miposdis_Command for the end display. While the combined item is
            // checked, miposend is unchecked, and flag 4 and the combined item are updated from
            // the results.
            if (this.misubposrest.Checked==true)
            {
                this.miposend.Checked=false;
            }

            this.IntPostype[this.IntPosValue][4]= this.miposend.Checked;
            this.misubposrest.Checked= this.miposend.Checked & this.miposdis.Checked;
            SetEndRemaind(false);
            SetIntPostype();
        }

		// Restziel wird eingegeben
        /// <summary>
        ///Restziel wird eingegeben.
        /// </summary>
        private void miposset_Command() 
        {
            // Unchecking the set-value item closes any open entry in PosAbs and PosEnd. Checking
            // it opens an entry on the first row: in PosAbs for the relative view, otherwise in
            // PosEnd, whose entries go to PosEnd_EventTextBoxEnter.
            if (!this.miposset.Checked) 
            {
                this.PosAbs.CloseTextBox(false);
                this.PosEnd.CloseTextBox(false);
                return;
            }  
            if (this.IntPostype[this.IntPosValue][2])
            {
                this.PosAbs.OpenTextBox(0);
            }
            else 
            {
                this.PosEnd.OpenTextBox(0);
            }
        }

		#endregion 

		#region Extras

		/// <summary>
		/// G40 wird modifiziert.
		/// </summary>
		private void miposG40_Command()
		{
			// The G40 choice is kept in this form and mirrored to Config.G40position.
			G40position = this.miposG40.Checked;
		    TelmeDor.Config.G40position = G40position;
		}

        // Umschaltung von Machinenposition wird 
        /// <summary>
        /// Anzeigeposition aktualisieren, bildMaschinenposition oder Programmposition.
        /// </summary>
        private void miAutoChangeMach_Command()
        {
            this.bSetMachinebyProg = false;
            // Because AutoChangeMachPos is static, the setting applies to every position window.
            // The others pick it up in OnActivated.
            FPos.AutoChangeMachPos = this.miAutoChangeMach.Checked;
        }

		#endregion 

		/// <summary>
		/// Achsposition in Raumwinkel anzeigen lassen.
		/// </summary>
		private void miposRot_Command() 
		{
		}

        /// <summary>
        /// Positionsart Wrkpc_position wird gesetzt und Positionanzeige wird neu angzeigt.
        /// </summary>
        private void miposWrkpc_Command() 
        {
            this.bSetMachinebyProg=false;
            // Workpiece and program views set their flags and refresh units and text box
            // enablement, with no softkey text update.
            SetPosRadioBtn(5);
            SetIntPostype();
            this.SetTextUnit();
            this.SetTextBoxEnableForAxis();
        }

		// Programmposition wird 
        /// <summary>
        /// Programmposition wird angezeigt.
        /// </summary>
        private void miposprog_Command() 
        {
            this.bSetMachinebyProg=false;
            SetPosRadioBtn(6);
            SetIntPostype();
            this.SetTextUnit();
            this.SetTextBoxEnableForAxis();
        }

        /// <summary>
		/// Positionsart wird gesetzt.
		/// </summary>
		/// <param name="v">Positionsart.</param> 
        private void SetPosRadioBtn(int v) 
		{
            // Flags 3 and 4 (rest and end) are not touched here; they are set by miposdis,
            // miposend and misubposrest.
            this.IntPostype[this.IntPosValue][0] = this.miposmach.Checked;
            this.IntPostype[this.IntPosValue][1] = this.miposcar.Checked;
            this.IntPostype[this.IntPosValue][2] = this.miposrel.Checked;
            this.IntPostype[this.IntPosValue][5] = this.miposWrkpc.Checked;
            this.IntPostype[this.IntPosValue][6] = this.miposprog.Checked;
		}

        /// <summary>
        /// Restweg- und Endpositionsanzeige gemeinsam ein/aus.
        /// </summary>
        private void misubposrest_Command() 
        {
            // The combined item drives both the end and rest items and their flags, then is stored
            // under key 8.
            this.miposend.Checked = this.misubposrest.Checked;
            this.miposdis.Checked = this.misubposrest.Checked;
            this.IntPostype[this.IntPosValue][3] = this.miposdis.Checked;
            this.IntPostype[this.IntPosValue][4] = this.miposend.Checked;
            SetIntPostype();
            base.SetFormProperties(8, this.misubposrest.Checked.ToString());
  		}

        /// <summary>
        /// ein/aus  aktueller Wert.
        /// </summary>
		private void misubposcurr_Command() 
		{
            // The current-value column setting is stored under key 2. Only PosAbs shows the
            // control itself, while the space for it follows the check in all three displays.
            base.SetFormProperties(2, this.misubposcurr.Checked.ToString());
            this.PosAbs.SetCurrentControlEnable(this.misubposcurr.Checked);
            this.PosRemaind.SetCurrentControlEnable(false);
            this.PosEnd.SetCurrentControlEnable(false);
            this.PosAbs.SetCurrentControlSpaceEnable(this.misubposcurr.Checked);
            this.PosRemaind.SetCurrentControlSpaceEnable(this.misubposcurr.Checked);
            this.PosEnd.SetCurrentControlSpaceEnable(this.misubposcurr.Checked);
        }

		// An oder Aus
		/// <summary>
		/// Ein/aus.
		/// </summary>
		/// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
		private void misubonoff_EventUp(object sender, System.EventArgs e)
		{
            try
            {
                // A sender that is not a VelretorMenuItem throws an InvalidCastException, which
                // the catch below logs. Items with empty text or a negative ItemIndex are ignored.
                TelmeDor.VelretorMenuItem mi = (TelmeDor.VelretorMenuItem)sender;
                if (mi.Text != "" && mi.ItemIndex > -1)
                {
                    // bSetOnOff is true for the duration of the update and is reset on both the
                    // normal and the exception path.
                    bSetOnOff = true;
                    int LocalAxisIndex = mi.ItemIndex;
                    if (LocalAxisIndex < 100)
                    {
                        // Real axes, indexes below 100, are stored under key index+10, so axis 2
                        // uses key 12. The choice is recorded in CViewAxisList, and the axis
                        // status is refreshed for its global index.
                        base.SetFormProperties(LocalAxisIndex + 10, System.Convert.ToString(mi.Checked));
                        CViewAxisList.SetViewAxisListItem(base.ChannelIndex, LocalAxisIndex, mi.Checked);

                        int GlobalAxisIndex = Positions.CalGlobalAxisIndex(LocalAxisIndex, base.ChannelIndex);
                        this.SetAxisStatus(GlobalAxisIndex, LocalAxisIndex);
                    }
                    else if (LocalAxisIndex == 100 || LocalAxisIndex == 101)//FST_LATHE/FST_SETUP
                    {
                        this.PosAbs.SetControlVisible(LocalAxisIndex, mi.Checked);
                        this.PosRemaind.SetControlVisible(LocalAxisIndex, mi.Checked);
                        this.PosEnd.SetControlVisible(LocalAxisIndex, mi.Checked);

                        //settings
                        int AxesCount = Positions.ChannelAxisList[base.ChannelIndex].Count;
                        // The two extra rows are stored right after the axis keys. With 5 axes,
                        // row 100 uses key 15 and row 101 uses key 16.
                        base.SetFormProperties(AxesCount + (LocalAxisIndex - 100) + 10, System.Convert.ToString(mi.Checked));

                    }
                    bSetOnOff = false;
                }
            }
            catch(Exception ec)
            {
                bSetOnOff = false;
                string strErr=Config.GetMemoryException(ec);
                // Errors are logged through CMessages with a "PosOnOff: " prefix; no message box
                // is shown.
                CMessages.SetMsgFromCSharp(0, 9, 902, 0x0b, 0, 0, 0, "PosOnOff: "+strErr);
            }
		}

		// Nullpunkt wird geändert
		/// <summary>
		/// Nullpunkt aktualisieren.
		/// </summary>
		/// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
        private void miclearrelpos_Click(object sender, System.EventArgs e) 
        {
            // Clearing zeroes the stored relative offset of each mapped channel axis; axes whose
            // global index is -1 are skipped.
            for (int LocalAxisIndex = 0; LocalAxisIndex < Positions.ChannelAxisList[base.ChannelIndex].Count; LocalAxisIndex++)
            {
                int GlobalAxisIndex = Positions.CalGlobalAxisIndex(LocalAxisIndex, base.ChannelIndex);
                if (GlobalAxisIndex > -1)
                {
                    RelPosOffset[GlobalAxisIndex] =0;
                }
            }
        }


        /// <summary>
        /// Nullpunkt setzen.
        /// </summary>
        /// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
        private void miclearrelposnull_Click(object sender, System.EventArgs e) 
        {
            // Unlike the clear command above, this calls SetRelPosition with 0 for each channel
            // axis.
            for (int LocalAxisIndex = 0; LocalAxisIndex < Positions.ChannelAxisList[base.ChannelIndex].Count; LocalAxisIndex++)
            {
                SetRelPosition(LocalAxisIndex, 0);
            }
        }


        /// <summary>
        /// Rotation-Anzeige im PosItem aus.
        /// </summary>
        /// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
        private void misubvisRot_EventUp(object sender, System.EventArgs e) 
        {
            // The rotation value in PosAbs is hidden on the item's release event and shown on its
            // press event.
            this.PosAbs.SetRotValueVisible = false;
        }

        /// <summary>
        /// Rotation wird angezeigt.
        /// </summary>
        /// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
        private void misubvisRot_EventDown(object sender, System.EventArgs e) 
        {
            // The rotation value becomes visible on the press event of misubvisRot.
            this.PosAbs.SetRotValueVisible = true;
        }


        /// <summary>
        /// H-Wert wird ausgeblendet.
        /// </summary>
        /// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
        private void misubvisH_EventUp(object sender, System.EventArgs e) 
        {
            // The H value in PosAbs is hidden on the item's release event and shown on its press
            // event.
            this.PosAbs.SetHValueVisible = false;
        }

        /// <summary>
        /// H-Wert wird angezeigt.
        /// </summary>
        /// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
        private void misubvisH_EventDown(object sender, System.EventArgs e) 
        {
            // The H value becomes visible on the press event of misubvisH.
            this.PosAbs.SetHValueVisible = true;
        }


		/// <summary>
		/// Restweg ohne Formatierung anzeigen.
		/// </summary>
		/// <param name="sender">Objekt.</param> 
        /// <param name="e">Ereignisargument.</param> 
		private void misubnoformat_Click(object sender, System.EventArgs e) 
		{
            // The check state of this item decides whether PosRemaind shows the raw value instead
            // of the formatted one.
            this.PosRemaind.VisibleRealValue = this.misubnoformat.Checked;
		}


		/// <summary>
		/// Font wird eingestellt.
		/// </summary>
		private void misubpossetfont_Command()
		{
		}

		/// <summary>
		/// Viewfont wird eingestellt.
		/// </summary>
		private void misubpossetclt_Command()
		{
            // The font dialog shown here is the one that DisposeAll releases.
            velretorFontDialog1.ShowDialog();
		}

        #endregion Events
    }
}
