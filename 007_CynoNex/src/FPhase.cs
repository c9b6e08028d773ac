/*
 * Shows live data for one or two spindles chosen in a grid, draws their angles on a strobe panel,
 * derives a phase value and writes it to a per-spindle machine parameter. The constructor builds
 * the grid and wires the events. OnLoad fills the spindle choices and preselects a spindle and a
 * type. Each timer tick copies SpDataMem values into the grid, calls CalculateValue and passes the
 * angles to panelStrobe. The handlers share iSp, the chosen spindle indices (-1 for none), and
 * bOrient, the mode. The calc and set commands write parameter 684+bOrient of iSp[1].
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using TelmeDor;
using CalraDor;
using MiriRel;
using AlnoTo.Direct.Parameters;

namespace CynoNex
{
	/// <summary>
	/// Service form of class Strobe. Grid row 0 holds the master or single spindle. Row 1 holds the
	/// slave and exists only while bOrient is 1.
	/// </summary>
	public class FPhase : TouchForm 
	{
		DataListView dataListViewCalc;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private NumericTextBox numericTextBox1;
        private VELRETORButton buttonCalc;
        private VELRETORButton buttonSet;
        private VelretorMenuItem miCalc;
        private VelretorMenuItem miSet;
        private VelretorMenuItem miNullFirst;
        private VelretorMenuItem miNullSecond;
        private VelretorMenuItem miPhase5;
        private VelretorMenuItem miPhase6;
        private VelretorMenuItem miPhase7;
        private VelretorMenuItem miPhase8;
        private VelretorMenuItem miPhase9;
        private Label labelType;
        private VELRETORComboBox comboBoxType;
        private Label labelUnit;
        private Label label5;
        private CheckBox checkBoxAngle;
        private UserStrobe panelStrobe;

		/// <summary>
		/// dAngle1 and dAngle2 are the normalised angles of slot 0 and slot 1 for the strobe, and
		/// are NaN while the slot has no spindle. dValue is the phase value CalculateValue last
		/// produced, and is NaN when it could not be computed.
		/// </summary>
		double dAngle1, dAngle2, dValue;
        /// <summary>
        /// Per spindle, master (M) and slave (S): encoder count from parameter 608, multiplier and
        /// divisor chosen by range, and the pulse value cached by the timer tick. They persist
        /// between ticks, and a failed parameter read keeps the previous value.
        /// </summary>
        double dEncM, dEncS, dMulM, dMulS, dDivM, dDivS, dImpM, dImpS;
		/// <summary>
		/// Decimal separator of the current culture. It is swapped in for '.' before typed numbers
		/// are parsed.
		/// </summary>
		char chDec;
        /// <summary>
        /// Mode: 1 for two spindles (type index 0), 0 for one spindle (type index 1). The mode is
        /// also added to 684 to pick the parameter that is shown, computed and written.
        /// </summary>
        uint bOrient;
		/// <summary>
		/// Spindle index per grid row, -1 for none. In mode 0 every place that sets iSp[0] also
		/// copies it into iSp[1].
		/// </summary>
		int[] iSp;

        public FPhase()
        {
			// NaN marks an empty slot until the first tick reads an angle.
			dAngle1 = double.NaN;
			dAngle2 = double.NaN;
			chDec = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
			bOrient = 1;
			iSp = new int[2];
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			captionBar.MoveBtnVisible = true;
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
			//
			iSp[0] = -1;
			iSp[1] = -1;
			//
			SetMultiChannel = false;
			MultiChannel = false;
            AutoDrawCaption = false;
			HelpId = "730";
			FormClass = FormClassEnum.Strobe;
            //
            comboBoxType.Items.Add(COffset_Language.PhaseType1);
            comboBoxType.Items.Add(COffset_Language.PhaseType2);
            comboBoxType.SelectedIndex = 0;
            //
            SetLanguageModified();
            //
            miPhase9.Type = VelretorMenuItem.tItemMode.Separator;
            miPhase9.Command += new VelretorMenuItem.tCommand(miPhase9_Command);
			//
			dataListViewCalc.RowHeadersTextCenter = false;
			// Column 0 is a combo cell whose choice list is filled in OnLoad. The trailing numbers
			// give the column indexes used by the indexed writes in the tick handler.
			dataListViewCalc.Columns.Add(COffset_Language.PhaseSpindle, CellType.ComboBox);	// 0
			dataListViewCalc.Columns[0].Width = 70;
			// Hidden column that receives the chosen spindle id in
			// dataListViewCalc_ValidatingData.
			dataListViewCalc.Columns.Add("Nr");												// 1
			dataListViewCalc.Columns[1].Visible = false;
            dataListViewCalc.Columns.Add(COffset_Language.PhaseStatus);						// 2
			dataListViewCalc.Columns[2].Width = 80;
			dataListViewCalc.Columns[2].Visible = false;
            dataListViewCalc.Columns.Add("M3-M4");											// 3
			dataListViewCalc.Columns[3].Width = 55;
            dataListViewCalc.Columns[3].TextAlign = TextAlignH.Right;
            dataListViewCalc.Columns.Add(COffset_Language.Ref);								// 4
			dataListViewCalc.Columns[4].Width = 40;
			dataListViewCalc.Columns[4].CellType = CellType.CheckBox;
            dataListViewCalc.Columns.Add(TelmeDor.CommonText.TextCh);								// 5
			dataListViewCalc.Columns[5].Width = 34;
			dataListViewCalc.Columns[5].TextAlign = TextAlignH.Right;
            dataListViewCalc.Columns.Add("M11-18");											// 6
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].Width = 65;
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].TextAlign = TextAlignH.Right;
            dataListViewCalc.Columns.Add(COffset_Language.PhaseAngle);						// 7
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].Width = 65;
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].TextAlign = TextAlignH.Right;
            // Columns 8, 9 and 10 show the pulse value, the phase shift and the value of parameter
            // 684+bOrient. In mode 0 the header of column 8 gains the shift text.
            dataListViewCalc.Columns.Add(COffset_Language.PhaseImp);
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].TextAlign = TextAlignH.Right;
            dataListViewCalc.Columns.Add(COffset_Language.Phase);
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].TextAlign = TextAlignH.Right;
            dataListViewCalc.Columns.Add(COffset_Language.PhaseParam);
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].Width = 65;
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].TextAlign = TextAlignH.Right;
            // Column 11 shows the synchronisation difference and is hidden in single-spindle mode.
            dataListViewCalc.Columns.Add(COffset_Language.PhaseSyncErr);					// 11
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].Width = 72;
			dataListViewCalc.Columns[dataListViewCalc.Columns.Count-1].TextAlign = TextAlignH.Right;
			//
            dataListViewCalc.Items.Add(COffset_Language.PhaseMaster);		// Master
            dataListViewCalc.Items.Add(COffset_Language.PhaseSlave);		// Slave
			// Gives each row one empty sub item per column, so the tick handler's writes to
			// SubItems[2] through SubItems[11] have targets.
			for (int i = 0; i < dataListViewCalc.Items.Count; i++)
			{
				for (int j = 0; j < dataListViewCalc.Columns.Count; j++)
				{
					dataListViewCalc.Items[i].SubItems.Add("");
				}
			}
            dataListViewCalc.RowHeadersTextMax = COffset_Language.PhaseMaster + " ";

			dataListViewCalc.Font = new System.Drawing.Font(Config.FontNameForm, 13, System.Drawing.FontStyle.Regular);
			dataListViewCalc.InvalidateColumn();
			// Raised for accepted cell edits. Only edits in column 0 change the spindle selection.
			dataListViewCalc.ValidatingData += new  DataListView.CancelDataEventHandler(this.dataListViewCalc_ValidatingData);

			TimerTick += new VELRETORFormPanel.TimerEvent(FPhase_TimerTick);

            comboBoxType.SelectedIndexChanged += new EventHandler(comboBoxType_SelectedIndexChanged);

			checkBoxAngle.CheckStateChanged += new EventHandler(checkBoxAngle_CheckStateChanged);
			// This is set after the handler is attached, so checkBoxAngle_CheckStateChanged sets
			// the unit label and the decimal input.
			checkBoxAngle.Checked = true;
			panelStrobe.EventChangeReverse += new EventHandler(panelStrobe_EventChangeReverse);

			// Stays off until GetOpModes, which runs on each tick, finds its conditions met.
			buttonCalc.Enabled = false;
			//
			ServiceWindow = true;
			// Applies the colours once now. SetFormStyle applies them again whenever it is called.
			SetMyFormStyle();
        }


		/// <summary>
		/// Reapplies the language texts. Grid headers, row texts and the window caption change only
		/// when GetAfterLoad() is true. Any exception during the updates is ignored, so the base
		/// call still runs.
		/// </summary>
		protected override void SetLanguageModified()
		{
			try
			{
                Text = COffset_Language.WindowPhaseA;

				// Menue
				buttonCalc.Text = COffset_Language.WindowPhaseCalc;
				buttonSet.Text = COffset_Language.WindowPhaseCalSet;
                captionBar.Text = COffset_Language.WindowPhaseCaption;
                label1.Text = COffset_Language.WindowPhaseLValue;
                label4.Text = COffset_Language.WindowPhaseLValue2;
                label5.Text = COffset_Language.WindowPhaseLValue3;
                labelType.Text = COffset_Language.WindowPhaseNType + ":";
                miCalc.Text = COffset_Language.WindowPhaseSetCalc;
                miNullFirst.Text = COffset_Language.WindowPhaseSetNullFirst;
                miNullSecond.Text = COffset_Language.WindowPhaseSetNullSecond;
                miSet.Text = COffset_Language.WindowPhaseSetSet;

                //
                dataListViewCalc.RowHeadersTextMax = COffset_Language.PhaseMaster + " ";
				if (checkBoxAngle.Checked)
				{
                    labelUnit.Text = "[°]";
				}
				else
				{
                    labelUnit.Text = "["+COffset_Language.PhaseUnitImp+"]";
				}
                label3.Text = "["+COffset_Language.PhaseUnitImp+"]";

				if (GetAfterLoad())
				{
                    comboBoxType.Items[0] = COffset_Language.PhaseType1;
                    comboBoxType.Items[1] = COffset_Language.PhaseType2;

                    dataListViewCalc.Columns[0].Text = COffset_Language.PhaseSpindle;
                    dataListViewCalc.Columns[2].Text = COffset_Language.PhaseStatus;
                    dataListViewCalc.Columns[4].Text = COffset_Language.Ref;
                    dataListViewCalc.Columns[5].Text = TelmeDor.CommonText.TextCh;
                    dataListViewCalc.Columns[7].Text = COffset_Language.PhaseAngle;
                    // The header and the caption depend on the mode, matching what
                    // comboBoxType_SelectedIndexChanged sets.
                    if (bOrient == 0)
					{
                        dataListViewCalc.Columns[8].Text = COffset_Language.PhaseImp + " " + COffset_Language.PhaseShift;
					}
					else
					{
                        dataListViewCalc.Columns[8].Text = COffset_Language.PhaseImp;
					}
                    dataListViewCalc.Columns[9].Text = COffset_Language.Phase;
                    dataListViewCalc.Columns[10].Text = COffset_Language.PhaseParam;
                    dataListViewCalc.Columns[11].Text = COffset_Language.PhaseSyncErr;

                    if (bOrient == 0)
					{
                        dataListViewCalc.Items[0].Text = COffset_Language.PhaseSpindle;
                        this.Text = COffset_Language.PhaseType2;
					}
					else
					{
                        dataListViewCalc.Items[0].Text = COffset_Language.PhaseMaster;
                        this.Text = COffset_Language.PhaseType1;
					}
					if (dataListViewCalc.Items.Count > 1)
					{
                        dataListViewCalc.Items[1].Text = COffset_Language.PhaseSlave;
					}

					dataListViewCalc.InvalidateColumn();
					panelStrobe.Refresh();
				}

			}
			catch
			{
			}
			//
			base.SetLanguageModified();
        }

		public override void DoResizeControls()
		{
		}
		//
		public override void StoreOriginalSizes()
		{
		}
		//
        public override void SetFormStyle() 
		{
			// Base styling runs first, then the grid and button colours from Display, so those are
			// applied last.
			base.SetFormStyle();
			SetMyFormStyle();
		}
		private void SetMyFormStyle()
		{
			this.SuspendLayout();
			// DataListView 
			dataListViewCalc.SetColors(
				Display.ColorActiveCaptionText, Display.ColorActiveCaption, 
				Display.ColorInactiveBack, 
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack,
				Display.ColorActiveForm,
				Display.ColorActiveCaptionText, Display.ColorActiveCaption, 
				Display.ColorActiveBorder,
				Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);				

			buttonCalc.SetColors(Display.ColorActiveBack, this.ForeColor, 
				Display.ColorActiveBorder, Display.ColorSelectedText);	
			buttonSet.SetColors(Display.ColorActiveBack, this.ForeColor, 
				Display.ColorActiveBorder, Display.ColorSelectedText);	

			this.ResumeLayout();
		}
		//
		public override bool SetViewState(int viewIndex) 
		{
			try 
			{
				// View 1 selects the single-spindle type (index 1); any other view selects the
				// two-spindle type. A failure falls back to the base result.
				ViewParam = viewIndex;
				//
				int index = 0;
				if (viewIndex ==1)
				{
					index = 1;
				}
				comboBoxType.SelectedIndex = index;
				//
				return true;
			}
			catch{}
			//
			return base.SetViewState(viewIndex);
		}

        private void miPhase9_Command()
        {
        }
		//
		private void checkBoxAngle_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checked means the input is in degrees and may have decimals. Unchecked means whole
			// pulses. miCalc_Command and miSet_Command convert the input according to this choice.
			if (checkBoxAngle.Checked == true)
			{
                labelUnit.Text = "[°]";
				numericTextBox1.VisibleDecimal = true;
			}
			else
			{
                labelUnit.Text = "[" + COffset_Language.PhaseUnitImp + "]";
				numericTextBox1.VisibleDecimal = false;
			}
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Index 1 switches to single spindle: slot 1 mirrors slot 0 and the slave row is
            // removed. Any other index adds back a slave row with no spindle (iSp[1] = -1), so a
            // slave must be chosen again.
            if (comboBoxType.SelectedIndex == 1)
            {
                dataListViewCalc.Columns[8].Text = COffset_Language.PhaseImp + " " + COffset_Language.PhaseShift;
                bOrient = 0;
                iSp[1] = iSp[0];
                if (dataListViewCalc.Items.Count > 1)
                {
                    dataListViewCalc.Items.RemoveAt(1);
                }
				this.Text = COffset_Language.PhaseType2;
            }
            else
            {
                dataListViewCalc.Columns[8].Text = COffset_Language.PhaseImp;
                bOrient = 1;
                iSp[1] = -1;
                if (dataListViewCalc.Items.Count == 1)
                {
                    dataListViewCalc.Items.Add(COffset_Language.PhaseSlave);
                }
				this.Text = COffset_Language.PhaseType1;
            }
            // A re-added slave row has no sub items, so each row is padded up to the column count.
            for (int i = 0; i < dataListViewCalc.Items.Count; i++)
            {
                for (int j = 0; j < dataListViewCalc.Columns.Count; j++)
                {
                    if (dataListViewCalc.Items[i].SubItems.Count < j+1)
                    {
                        dataListViewCalc.Items[i].SubItems.Add("");
                    }
                }
            }
            if (dataListViewCalc.Columns.Count > 11)
            {
                dataListViewCalc.Columns[11].Visible = (comboBoxType.SelectedIndex != 1);
            }
            if (bOrient == 0)
            {
                dataListViewCalc.Items[0].Text = COffset_Language.PhaseSpindle;
            }
            else
            {
                dataListViewCalc.Items[0].Text = COffset_Language.PhaseMaster;
            }
			// Cleared on every type change. CalculateValue reloads it from parameter 608 once the
			// spindles it needs are set.
			dEncS = 0;
            dataListViewCalc.InvalidateColumn();
 		}

		/// <summary>
		/// Enables calc and set only when all of these hold: slot 1 has a spindle, its channel
		/// (MyChannel - 1, checked against Config.NumberOfChannels) is in Jog, Incr or Hndl, slot 0
		/// has a spindle, and both spindles report RefOk. Example: a slave in Jog with a master
		/// whose RefOk is false keeps both disabled.
		/// </summary>
		private void GetOpModes()
		{
			bool ok = false;
			//
			if (iSp[1] > -1)
			{
				int ch = AlnoTo.Measure.Spindles.SpDataMem[iSp[1]].MyChannel - 1;
				if (ch >= 0 && ch < Config.NumberOfChannels)
				{
					if (AlnoTo.Channel.State.ChMemState[ch].Jog == 1 ||
						AlnoTo.Channel.State.ChMemState[ch].Incr == 1 ||
						AlnoTo.Channel.State.ChMemState[ch].Hndl == 1)
					{ 
						ok = true;
					}
					//
					if (ok)
					{
						if ((iSp[0] == -1 ||
							!AlnoTo.Measure.Spindles.SpDataMem[iSp[0]].RefOk) 
							||
							!AlnoTo.Measure.Spindles.SpDataMem[iSp[1]].RefOk)
						{
							ok = false;
						}
					}
				}
			}
			//
			buttonCalc.Enabled = ok;
			buttonSet.Enabled = ok;
            // Menu states and softkey texts are refreshed only when the enable state changes, not
            // on every tick. The softkey texts also require the form to be active and softkeyForm
            // to be set.
            if (miCalc.Enabled != ok)
            {
                miCalc.Enabled = ok;
                miSet.Enabled = ok;
                if (Activ && softkeyForm != null)
                {
                    softkeyForm.softkey.ChangeText();
                }
            }
		}

		/// <summary>
		/// Runs on each timer tick: updates the enables, refreshes up to two grid rows from
		/// SpDataMem, recomputes dValue, then passes both angles to the strobe.
		/// </summary>
		private void FPhase_TimerTick(object sender, System.EventArgs e)
		{
			GetOpModes();
			//
			long lval = 0;
			TypeCode tc = TypeCode.Empty;
			double dAngleRef = 0;
			//
			int mcodeM = 5;
			int mcodeS = 5;
			//
			for (int i = 0; i < dataListViewCalc.Items.Count; i++)
			{
				// iSp has only two entries, so rows beyond the second are never read.
				if (i > 1)
				{
					break;
				}
				//
				if (iSp[i] > -1)
				{
					if (i == 0)
					{
						dAngle1 = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].Angle;
						// Folds the angle into 0 to 360: -30 becomes 330 and 370 becomes 10. A
						// value of exactly 360 is kept.
						if (dAngle1 < 0) dAngle1 = 360.0 + dAngle1;
						if (dAngle1 > 360) dAngle1 = dAngle1 % 360;
						mcodeM = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].MCode;
					}
					if (i == 1)
					{
						dAngle2 = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].Angle;
						if (dAngle2 < 0) dAngle2 = 360.0 + dAngle2;
						if (dAngle2 > 360) dAngle2 = dAngle2 % 360;
						mcodeS = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].MCode;
					}
                    // Fills columns 2 to 11 in the order the constructor created them. Angle,
                    // pulse and sync texts have ',' replaced by '.', so they show a dot in any
                    // culture.
                    dataListViewCalc.Items[i].SubItems[2].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].Status.ToString();
					dataListViewCalc.Items[i].SubItems[3].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].MCode.ToString();
					dataListViewCalc.Items[i].SubItems[4].Text = Convert.ToInt32(AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].RefOk).ToString();
					dataListViewCalc.Items[i].SubItems[5].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].MyChannel.ToString();
					dataListViewCalc.Items[i].SubItems[6].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].Range.ToString();
					dataListViewCalc.Items[i].SubItems[7].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].Angle.ToString().Replace(",", ".");
					// Mode 1 shows and caches ECikl, mode 0 shows and caches ECiklGridSh. The
					// cached dImpM and dImpS feed CalculateValue.
					if (bOrient == 1)
					{
						dataListViewCalc.Items[i].SubItems[8].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].ECikl.ToString().Replace(",", ".");
					}
					else
					{
						dataListViewCalc.Items[i].SubItems[8].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].ECiklGridSh.ToString().Replace(",", ".");
					}
					dataListViewCalc.Items[i].SubItems[9].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].PhaseShift.ToString();
                    //
					if (bOrient == 1)
					{
						if (i == 0)
						{
							dImpM = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].ECikl;
						}
                        if (i == 1)
                        {
                            dImpS = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].ECikl;
                        }
					}
					else
					{
						if (i == 0)
						{
							dImpM = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].ECiklGridSh;
						}
						if (i == 1)
						{
							dImpS = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].ECiklGridSh;
						}
					}
					try
					{
						// Reads parameter 684+bOrient for this spindle into column 10. A negative
						// return or an exception shows 0.
						if (Params.GetInt64(684+bOrient, (uint)iSp[i], Params.ePrmSrc.Machine,  ref lval, ref tc) >= 0)
						{
							dAngleRef = lval;
						}
						else
						{
							dAngleRef = 0;
						}
					}
					catch
					{
						dAngleRef = 0;
					}
					dataListViewCalc.Items[i].SubItems[10].Text = dAngleRef.ToString();
					if (dataListViewCalc.Items[i].SubItems.Count > 11)
					{
						dataListViewCalc.Items[i].SubItems[11].Text = AlnoTo.Measure.Spindles.SpDataMem[iSp[i]].SyncDiff.ToString().Replace(",", ".");
					}
				}
				else
				{
					// A slot without a spindle sets its angle to NaN and blanks its cells.
					if (i == 0)
					{
						dAngle1 = double.NaN;
					}
					if (i == 1)
					{
						dAngle2 = double.NaN;
					}
                    dataListViewCalc.Items[i].SubItems[2].Text = "";
					dataListViewCalc.Items[i].SubItems[3].Text = "";
					dataListViewCalc.Items[i].SubItems[4].Text = "";								
					dataListViewCalc.Items[i].SubItems[5].Text = "";
					dataListViewCalc.Items[i].SubItems[6].Text = "";						
					dataListViewCalc.Items[i].SubItems[7].Text = "";					
                    dataListViewCalc.Items[i].SubItems[8].Text = "";						
                    dataListViewCalc.Items[i].SubItems[9].Text = "";						
					dataListViewCalc.Items[i].SubItems[10].Text = "";						
					if (dataListViewCalc.Items[i].SubItems.Count > 11)
					{
						dataListViewCalc.Items[i].SubItems[11].Text = "";						
					}
				}
			}
			//
			CalculateValue();
			//
			panelStrobe.SetValues(dAngle1, dAngle2, mcodeM == mcodeS);
		}

		/// <summary>
		/// Only the spindle combo in column 0 matters. The chosen id (-1 for None) goes to hidden
		/// column 1 and, for rows 0 and 1, to iSp, and that row's strobe shift is cleared. In mode
		/// 0 slot 1 then follows slot 0.
		/// </summary>
		private void dataListViewCalc_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
		{
			if (col == 0)
			{
                dataListViewCalc.Items[row].SubItems[1].Text = id.ToString();

				if (row < 2)
				{
					iSp[row] = id;
					panelStrobe.DeleteShift(row, 0);
				}
				if (bOrient == 0)
				{
					iSp[1] = iSp[0];
				}
			}
		}

		/// <summary>
		/// Sets dValue and label2. In mode 0 the result is the negated cached pulse value plus
		/// parameter 684, folded toward ±dEncS. In mode 1 the master pulse value is converted to
		/// the slave's scale and the slave's value is added. Missing spindles give 0 and failures
		/// give NaN. The label shows two decimals with a dot.
		/// </summary>
		private void CalculateValue()
		{
			try
			{
				if (bOrient == 0)
				{
					//Master
					if (iSp[0] != -1)
					{
						// Nullstellung
						long lNull = 0; 
						TypeCode tc = TypeCode.Empty;

						dValue = -1.0 * dImpM;
						//
						if (Params.GetInt64(608, (uint)iSp[0], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
						{
							dEncS = lNull;
						}
						if (Params.GetInt64(684+bOrient, (uint)iSp[0], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
						{
							dValue += lNull;
							//
							if (dValue > dEncS) 
							{
								// A count of 0 skips the fold, leaving the sum as it is.
								if (dEncS != 0)
								{
									dValue -= Convert.ToInt32(dValue / dEncS) * dEncS;
								}
							}
							else if (dValue < (-1.0)*dEncS) 
							{
								if (dEncS != 0)
								{
									dValue -= Convert.ToInt32(dValue / dEncS) * dEncS;
								}
							}
						}
					}
					else
					{
						dValue = 0;
					}
                }
                else
                {
                    // Needs two different spindles; otherwise dValue is 0.
                    if (iSp[0] != -1 && iSp[1] != -1 && iSp[0] != iSp[1])
                    {
                        long lNull = 0; TypeCode tc = TypeCode.Empty;
                        //
                        UInt32 range = System.Convert.ToUInt32(dataListViewCalc.Items[0].SubItems[6].Text);
                        range -= 11;
                        //
                        if (Params.GetInt64(608, (uint)iSp[0], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
                        {
                            dEncM = lNull;
                        }
                        if (range >= 0 && range < 8)
                        {
                            if (Params.GetInt64((uint)(611+range), (uint)iSp[0], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
                            {
                                dMulM = lNull;
                            }
                            if (Params.GetInt64((uint)(619+range), (uint)iSp[0], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
                            {
                                dDivM = lNull;
                            }
                        }
                        else
                        {
                            dMulM = double.NaN;
                            dDivM = double.NaN;
                        }
                        //
                        range = System.Convert.ToUInt32(dataListViewCalc.Items[1].SubItems[6].Text);
                        range -= 11;
                        if (Params.GetInt64(608, (uint)iSp[1], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
                        {
                            dEncS = lNull;
                        }
                        if (range >= 0 && range < 8)
                        {
                            if (Params.GetInt64((uint)(611+range), (uint)iSp[1], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
                            {
                                dMulS = lNull;
                            }
                            if (Params.GetInt64((uint)(619+range), (uint)iSp[1], Params.ePrmSrc.Machine,  ref lNull, ref tc) >= 0)
                            {
                                dDivS = lNull;
                            }
                        }
                        else
                        {
                            dMulS = double.NaN;
                            dDivS = double.NaN;
                        }
                        //
                        try
                        {
                            // Scales the master pulse value by the ratio of the slave's effective
                            // count to the master's (encoder * multiplier / divisor), then adds
                            // the slave value. Example: dImpM 100, master 1000*1/1, slave 2000*1/1
                            // and dImpS 50 give 50 + 100*2 = 250. An infinite result becomes NaN.
                            dValue = dImpS + dImpM * (dEncS * dMulS / dDivS) / (dEncM * dMulM / dDivM);
                            if (double.IsInfinity(dValue))
                            {
                                dValue = double.NaN;
                            }
                        }
                        catch
                        {
                            dValue = double.NaN;
                        }
                    }
                    else
                    {
                        dValue = 0;
                    }
                }
			}
			catch
			{
				dValue = double.NaN;
			}
			label2.Text = dValue.ToString("F2").Replace(",", ".");
		}

		/// <summary>
		/// After the strobe's reverse flag changes, resets both stored shifts to the current
		/// angles. In reverse direction the slave's shift is 360 minus its angle, and a missing
		/// spindle gets 0.
		/// </summary>
		private void panelStrobe_EventChangeReverse(object sender, System.EventArgs e)
		{
			double val = 0;
			if (iSp[0] > -1)
			{
				val = AlnoTo.Measure.Spindles.SpDataMem[iSp[0]].Angle;
			}
			else
			{
				val =  0;
			}
			panelStrobe.DeleteShift(0, val);
			if (iSp[1] > -1)
			{
				if (panelStrobe.GetReverseDir)
				{
					val = 360.0 - AlnoTo.Measure.Spindles.SpDataMem[iSp[1]].Angle;
				}
				else
				{
                    val = AlnoTo.Measure.Spindles.SpDataMem[iSp[1]].Angle;
				}
			}
			else
			{
				val = 0;
			}
			panelStrobe.DeleteShift(1, val);
		}

        public override void MouseWheelEvent(System.Windows.Forms.MouseEventArgs e, int Clicks, int Delta)
        {
 			if (dataListViewCalc != null)
			{
				// Wheel scrolling goes to the grid before the base handling.
				dataListViewCalc.ScrollWheel(Clicks, Delta);
			}
			//
            base.MouseWheelEvent(e, Clicks, Delta);
		}

		/// <summary>
		/// Fills the spindle choices with "None" (-1) and then each used spindle by its index.
		/// Picks the type from channel 0: Mill gives the two-spindle type 0, anything else type 1.
		/// Then preselects the first entry after "None" in row 0. The timer starts only after this.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			try
			{
				dataListViewCalc.Columns[0].ComboList = new DataListView.DataComboList();
				dataListViewCalc.Columns[0].ComboList.Add("None", -1);
                for (int i = 0; i < AlnoTo.Parameters.Params.Spindle.Length; i++)
				{
                    if (AlnoTo.Parameters.Params.ArraySpindlesUsed[i])
					{
                        dataListViewCalc.Columns[0].ComboList.Add(AlnoTo.Parameters.Params.Spindle[i].DispName1, i);
					}
				}
                // A change of index runs comboBoxType_SelectedIndexChanged, so bOrient is set
                // before the mirroring check below.
                if (AlnoTo.Parameters.Params.Channel[0] != null && comboBoxType.Items.Count > 1)
                {
                    if (AlnoTo.Parameters.Params.Channel[0].Type == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
			        {
                        comboBoxType.SelectedIndex = 0;
			        }
                    else
                    {
                        comboBoxType.SelectedIndex = 1;
                    }
                }
                if (dataListViewCalc.Items.Count > 0 && dataListViewCalc.Items[0].SubItems.Count > 0 && dataListViewCalc.Columns[0].ComboList.Count > 0)
				{
                    dataListViewCalc.Items[0].SubItems[0].Text = dataListViewCalc.Columns[0].ComboList[1].Text.ToString();
                    dataListViewCalc.Items[0].SubItems[1].Text = dataListViewCalc.Columns[0].ComboList[1].ID.ToString();
                    // Stores the id in row 0 as dataListViewCalc_ValidatingData would, including
                    // the mirror in mode 0.
                    iSp[0] = dataListViewCalc.Columns[0].ComboList[1].ID;
                    if (bOrient == 0)
                    {
                        iSp[1] = iSp[0];
                    }
				}
				//
			}
			catch (Exception ex)
			{
				string strEx = ex.Message;
			}
			//
			base.OnLoad(e);
			//
			TimerEnabled = true;
		}


		protected override void OnClosed(EventArgs e)
		{
			if (panelStrobe != null)
			{
				// Detaches the reverse handler on close, so panelStrobe no longer calls into this
				// form.
				panelStrobe.EventChangeReverse -= new EventHandler(panelStrobe_EventChangeReverse);
			}
			base.OnClosed (e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

        /// <summary>
        /// The buttons run the same code as the menu commands miCalc and miSet.
        /// </summary>
        private void buttonCalc_Click(object sender, EventArgs e)
        {
            miCalc_Command();
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            miSet_Command();
        }

        //******** Service Window

        private void miCalc_Command()
        {
            // Recomputes dValue, then writes dValue plus the typed offset to parameter 684+bOrient
            // of slot 1's spindle, which in mode 0 is the single spindle. The sum is truncated
            // toward zero by the long cast. A NaN result shows a message and writes nothing.
            try
            {
				CalculateValue();
                if (double.IsNaN(dValue))
                {
                    VELRETORMessageBox.Show(this, COffset_Language.WindowPhaseLValue + double.NaN);
                    return;
                }
                //
                int dVal = 0;
				try
				{
					// Input with '.' is parsed in the current culture. Degrees convert to pulses
					// by dEncS/360: 90 with dEncS 4096 gives 1024. Empty or unparsable input
					// counts as 0.
					if (numericTextBox1.Text != "")
					{
						double val1 = System.Convert.ToDouble(numericTextBox1.Text.Replace('.', this.chDec));
						if (checkBoxAngle.Checked == true)
						{
							dVal = Convert.ToInt32(val1 * dEncS / 360);
						}
						else
						{
							dVal = Convert.ToInt32(val1);
						}
					}
				}
				catch
				{
					dVal = 0;
				}
				// The input is reset to 0 after each use, also when parsing failed.
				numericTextBox1.Text = "0";
				//
				int ret = Params.SetInt64((uint)(684+bOrient), (uint)iSp[1], TypeCode.Int32, Params.ePrmCaller.HMI, (long)(dValue + dVal));
				//
				if (ret != 0)
				{
					// A nonzero return from the write is reported through CMessages, naming the
					// parameter and the spindle index.
					CMessages.SetMsgFromCSharp(0, 9, 73, 0, 0, 0, 0, "N0" + (684+bOrient) + "[" + iSp[1] + "] ret:" + ret);
				}
            }
			catch (Exception ex)
			{
				// Any other failure is reported with the exception text and stack trace, both
				// through CMessages and in a message box.
				string strEx = Config.GetMemoryException(ex);
				strEx += " - " + ex.StackTrace;
				//
				CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, strEx);
				//
				try
				{
					VELRETORMessageBox.Show(null, strEx);
				}
				catch{}
			}
        }

        /// <summary>
        /// Adds the typed offset to the value parameter 684+bOrient of slot 1 already holds; a
        /// failed read counts as 0. A zero offset writes nothing. Unlike miCalc_Command it does not
        /// recompute first, so degrees convert with the dEncS left by the last tick.
        /// </summary>
        private void miSet_Command()
        {
			try
			{
				//
				if (iSp[1] > -1)
				{
					long aktWert = 0;
					TypeCode tc = TypeCode.Empty;

					if (Params.GetInt64(684+bOrient, (uint)iSp[1], Params.ePrmSrc.Machine,  ref aktWert, ref tc) < 0)
					{
						aktWert = 0;
					}
					//
					int dVal = 0;
					try
					{
						if (numericTextBox1.Text != "")
						{
							double val1 = System.Convert.ToDouble(numericTextBox1.Text.Replace('.', this.chDec));
							if (checkBoxAngle.Checked == true)
							{
								dVal = Convert.ToInt32(val1 * dEncS / 360);
							}
							else
							{
								dVal = Convert.ToInt32(val1);
							}
						}
					}
					catch
					{
						dVal = 0;
					}
					numericTextBox1.Text = "0";
					if (dVal != 0)
					{
						Double setWert = (Double)aktWert;
					
						int ret = Params.SetInt64((uint)(684+bOrient), (uint)iSp[1], TypeCode.Int32, Params.ePrmCaller.HMI, (long)(setWert + dVal));
						//
						if (ret != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 73, 0, 0, 0, 0, "N0" + (684+bOrient) + "[" + iSp[1] + "] ret:" + ret);
						}
					}
				}
			}
			catch (Exception ex)
			{
				string strEx = Config.GetMemoryException(ex);
				strEx += " - " + ex.StackTrace;
				//
				CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, strEx);
				//
				try
				{
					VELRETORMessageBox.Show(null, strEx);
				}
				catch{}
			}
        }

        /// <summary>
        /// After a confirmation whose default is No, sets parameter 684+bOrient of slot 0's spindle
        /// to 0.
        /// </summary>
        private void miNullFirst_Command()
        {
            if (iSp[0] != -1)
            {
                if (VELRETORMessageBox.Show(this, String.Format(COffset_Language.DelParamValue, COffset_Language.PhaseMaster), null,
                    VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                    VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                {
                    int ret = Params.SetInt64((uint)(684+bOrient), (uint)iSp[0], TypeCode.Int32, Params.ePrmCaller.HMI, 0);
					//
					if (ret != 0)
					{
						CMessages.SetMsgFromCSharp(0, 9, 73, 0, 0, 0, 0, "N0" + (684+bOrient) + "[" + iSp[0] + "] ret:" + ret);
					}
                }
            }
        }

        /// <summary>
        /// Does the same for slot 1, but only in two-spindle mode, since in mode 0 slot 1 is the
        /// same spindle as slot 0.
        /// </summary>
        private void miNullSecond_Command()
        {
            if (iSp[1] != -1)
            {
                if (bOrient != 0)
                {
                    if (VELRETORMessageBox.Show(this, String.Format(COffset_Language.DelParamValue, COffset_Language.PhaseSlave), null,
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                        VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                    {
                        int ret = Params.SetInt64((uint)(684+bOrient), (uint)iSp[1], TypeCode.Int32, Params.ePrmCaller.HMI, 0);
						//
						if (ret != 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 73, 0, 0, 0, 0, "N0" + (684+bOrient) + "[" + iSp[1] + "] ret:" + ret);
						}
                    }
                }
            }
        }

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, before the base form
			// is disposed.
			if( disposing )
			{
				if(components != null)
                    components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPhase));
            this.dataListViewCalc = new TelmeDor.DataListView();
            this.panelData = new System.Windows.Forms.Panel();
            this.buttonSet = new TelmeDor.VELRETORButton();
            this.checkBoxAngle = new System.Windows.Forms.CheckBox();
            this.buttonCalc = new TelmeDor.VELRETORButton();
            this.labelUnit = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numericTextBox1 = new TelmeDor.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.miCalc = new TelmeDor.VelretorMenuItem();
            this.miSet = new TelmeDor.VelretorMenuItem();
            this.miNullFirst = new TelmeDor.VelretorMenuItem();
            this.miNullSecond = new TelmeDor.VelretorMenuItem();
            this.miPhase5 = new TelmeDor.VelretorMenuItem();
            this.miPhase6 = new TelmeDor.VelretorMenuItem();
            this.miPhase7 = new TelmeDor.VelretorMenuItem();
            this.miPhase8 = new TelmeDor.VelretorMenuItem();
            this.miPhase9 = new TelmeDor.VelretorMenuItem();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new TelmeDor.VELRETORComboBox();
            this.panelStrobe = new CynoNex.UserStrobe();
            this.ClientPanel.SuspendLayout();
            this.panelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.comboBoxType);
            this.ClientPanel.Controls.Add(this.labelType);
            this.ClientPanel.Controls.Add(this.panelData);
            this.ClientPanel.Controls.Add(this.dataListViewCalc);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // dataListViewCalc
            // 
            resources.ApplyResources(this.dataListViewCalc, "dataListViewCalc");
            this.dataListViewCalc.BackColor = System.Drawing.SystemColors.Window;
            this.dataListViewCalc.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListViewCalc.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListViewCalc.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListViewCalc.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListViewCalc.CaptionText = "";
            this.dataListViewCalc.CaptionTextUnit = "";
            this.dataListViewCalc.CaptionVisible = false;
            this.dataListViewCalc.CurrentRowIndex = -1;
            this.dataListViewCalc.DataSource = null;
            this.dataListViewCalc.DataSourceIDIndexToFixText = 0;
            this.dataListViewCalc.EnabledThickColumn = false;
            this.dataListViewCalc.EnabledThickFrame = false;
            this.dataListViewCalc.EnableRowGoto = false;
            this.dataListViewCalc.EnableVisibleAllItem = true;
            this.dataListViewCalc.EnterToNext = true;
            this.dataListViewCalc.Name = "dataListViewCalc";
            this.dataListViewCalc.ReadOnly = false;
            this.dataListViewCalc.RowGotoText = "";
            this.dataListViewCalc.RowHeadersCommon = 0;
            this.dataListViewCalc.RowHeadersImageVisible = false;
            this.dataListViewCalc.RowHeadersText = "";
            this.dataListViewCalc.RowHeadersTextMax = "";
            this.dataListViewCalc.RowHeadersVisible = true;
            this.dataListViewCalc.SearchNextNoLabel = false;
            this.dataListViewCalc.SelectFullRow = false;
            this.dataListViewCalc.SelectFullRowSameColor = false;
            // 
            // panelData
            // 
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Controls.Add(this.panelStrobe);
            this.panelData.Controls.Add(this.buttonSet);
            this.panelData.Controls.Add(this.checkBoxAngle);
            this.panelData.Controls.Add(this.buttonCalc);
            this.panelData.Controls.Add(this.labelUnit);
            this.panelData.Controls.Add(this.label5);
            this.panelData.Controls.Add(this.label1);
            this.panelData.Controls.Add(this.label4);
            this.panelData.Controls.Add(this.numericTextBox1);
            this.panelData.Controls.Add(this.label2);
            this.panelData.Controls.Add(this.label3);
            this.panelData.Name = "panelData";
            // 
            // buttonSet
            // 
            resources.ApplyResources(this.buttonSet, "buttonSet");
            this.buttonSet.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonSet.BorderRounded = true;
            this.buttonSet.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.buttonSet.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.buttonSet.CaptureFocus = true;
            this.buttonSet.EnableBeepByDown = false;
            this.buttonSet.EnableStay = false;
            this.buttonSet.GlyphImage = null;
            this.buttonSet.ImageChangeClick = true;
            this.buttonSet.ImageChecked = false;
            this.buttonSet.ImageFromTwoBitmap = false;
            this.buttonSet.ImageMiddle = false;
            this.buttonSet.ImageNextText = false;
            this.buttonSet.ImageTransparent = false;
            this.buttonSet.ImageZoomFit = false;
            this.buttonSet.Inactiv = false;
            this.buttonSet.InactivVisible = false;
            this.buttonSet.Multiline = false;
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonSet.VisibleFocus = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // checkBoxAngle
            // 
            resources.ApplyResources(this.checkBoxAngle, "checkBoxAngle");
            this.checkBoxAngle.Name = "checkBoxAngle";
            // 
            // buttonCalc
            // 
            resources.ApplyResources(this.buttonCalc, "buttonCalc");
            this.buttonCalc.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonCalc.BorderRounded = true;
            this.buttonCalc.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.buttonCalc.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.buttonCalc.CaptureFocus = true;
            this.buttonCalc.EnableBeepByDown = false;
            this.buttonCalc.EnableStay = false;
            this.buttonCalc.GlyphImage = null;
            this.buttonCalc.ImageChangeClick = true;
            this.buttonCalc.ImageChecked = false;
            this.buttonCalc.ImageFromTwoBitmap = false;
            this.buttonCalc.ImageMiddle = false;
            this.buttonCalc.ImageNextText = false;
            this.buttonCalc.ImageTransparent = false;
            this.buttonCalc.ImageZoomFit = false;
            this.buttonCalc.Inactiv = false;
            this.buttonCalc.InactivVisible = false;
            this.buttonCalc.Multiline = false;
            this.buttonCalc.Name = "buttonCalc";
            this.buttonCalc.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonCalc.VisibleFocus = true;
            this.buttonCalc.Click += new System.EventHandler(this.buttonCalc_Click);
            // 
            // labelUnit
            // 
            resources.ApplyResources(this.labelUnit, "labelUnit");
            this.labelUnit.Name = "labelUnit";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // numericTextBox1
            // 
            this.numericTextBox1.AllEnabled = false;
            resources.ApplyResources(this.numericTextBox1, "numericTextBox1");
            this.numericTextBox1.AutoBackColor = false;
            this.numericTextBox1.LimitValEnable = false;
            this.numericTextBox1.MaxVal = 0;
            this.numericTextBox1.MinVal = 0;
            this.numericTextBox1.Name = "numericTextBox1";
            this.numericTextBox1.ToleranceInput = false;
            this.numericTextBox1.VisibleDecimal = true;
            this.numericTextBox1.VisibleHashMark = false;
            this.numericTextBox1.VisibleIncrement = false;
            this.numericTextBox1.VisibleNegative = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // miCalc
            // 
            this.miCalc.ImageVerticalMiddle = true;
            this.miCalc.Index = -1;
            this.miCalc.MenuImage = null;
            resources.ApplyResources(this.miCalc, "miCalc");
            this.miCalc.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miCalc.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miCalc_Command);
            // 
            // miSet
            // 
            this.miSet.ImageVerticalMiddle = true;
            this.miSet.Index = -1;
            this.miSet.MenuImage = null;
            resources.ApplyResources(this.miSet, "miSet");
            this.miSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSet_Command);
            // 
            // miNullFirst
            // 
            this.miNullFirst.ImageVerticalMiddle = true;
            this.miNullFirst.Index = -1;
            this.miNullFirst.MenuImage = null;
            resources.ApplyResources(this.miNullFirst, "miNullFirst");
            this.miNullFirst.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miNullFirst.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miNullFirst_Command);
            // 
            // miNullSecond
            // 
            this.miNullSecond.ImageVerticalMiddle = true;
            this.miNullSecond.Index = -1;
            this.miNullSecond.MenuImage = null;
            resources.ApplyResources(this.miNullSecond, "miNullSecond");
            this.miNullSecond.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miNullSecond.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miNullSecond_Command);
            // 
            // miPhase5
            // 
            this.miPhase5.ImageVerticalMiddle = true;
            this.miPhase5.Index = -1;
            this.miPhase5.MenuImage = null;
            resources.ApplyResources(this.miPhase5, "miPhase5");
            this.miPhase5.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miPhase6
            // 
            this.miPhase6.ImageVerticalMiddle = true;
            this.miPhase6.Index = -1;
            this.miPhase6.MenuImage = null;
            resources.ApplyResources(this.miPhase6, "miPhase6");
            this.miPhase6.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miPhase7
            // 
            this.miPhase7.ImageVerticalMiddle = true;
            this.miPhase7.Index = -1;
            this.miPhase7.MenuImage = null;
            resources.ApplyResources(this.miPhase7, "miPhase7");
            this.miPhase7.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miPhase8
            // 
            this.miPhase8.ImageVerticalMiddle = true;
            this.miPhase8.Index = -1;
            this.miPhase8.MenuImage = null;
            resources.ApplyResources(this.miPhase8, "miPhase8");
            this.miPhase8.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miPhase9
            // 
            this.miPhase9.ImageVerticalMiddle = true;
            this.miPhase9.Index = -1;
            this.miPhase9.MenuImage = null;
            resources.ApplyResources(this.miPhase9, "miPhase9");
            this.miPhase9.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // comboBoxType
            // 
            this.comboBoxType.AllEnabled = true;
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Name = "comboBoxType";
            // 
            // panelStrobe
            // 
            resources.ApplyResources(this.panelStrobe, "panelStrobe");
            this.panelStrobe.Name = "panelStrobe";
            // 
            // FPhase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSizeMain = new System.Drawing.Size(621, 309);
            this.Name = "FPhase";
            this.ClientPanel.ResumeLayout(false);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
