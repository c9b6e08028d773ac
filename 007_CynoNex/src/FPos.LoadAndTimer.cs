/*
 * FPos_Load picks the position-view entry from the channel's operating mode, restores per-entry
 * settings and the width split from form properties, syncs the menu checks, runs SetIntPostype and
 * SetChannelProp, subscribes to axis-list events and only then enables the timer. On each tick,
 * FPos_TimerTick reads the channel's axis data and chooses the position set to show from the
 * checked menus, with later choices overriding earlier ones: workpiece or interpreter, then
 * machine or absolute (with basic-rotation handling), then relative. It writes the result into
 * PosAbs, PosRemaind and PosEnd and colours axes whose machine and commanded positions differ. The
 * text-box and scroll handlers keep the three grids moving together, and GetBaseAxisPhysLog maps
 * the base X/Y/Z axes to the local and global indices the tick uses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using AlnoTo;
using CalraDor;
namespace CynoNex
{
	public partial class FPos : TouchForm
	{
		private void FPos_Load(object sender, EventArgs e)
		{
			CViewAxisList.FillViewAxisList(this,this.ChannelIndex);
			if(ChannelIndex>=0 && ChannelIndex<Config.NumberOfChannels){
				// The work-offset combo can be used only in jog, incremental or handwheel mode,
				// and only while Sbex is 0.
				comboWorkNr.Enabled=(AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog!=0||AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr!=0||AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl!=0)&&AlnoTo.Channel.State.ChMemState[ChannelIndex].Sbex==0;
				// The entry index follows the mode flags in order, so a later flag wins. For
				// example, Aut and Mdi both set gives 4. Without window switching, entry 2 is
				// used. An out-of-range channel leaves IntPosValue unchanged.
				if(Config.EnabledWindowIsChange){
          if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog)
            ||
            Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr)
            ||
            Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl)
            ) {
              IntPosValue=0;
          }
					if(Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Ref)){
						IntPosValue=1;
					}
					if(Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Edit)){
						IntPosValue=2;
					}
					if(Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Aut)){
						IntPosValue=3;
					}
					if(Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Mdi)){
						IntPosValue=4;
					}
				}
				else{
					IntPosValue=2;
				}
			}
			// Key 0 is the fallback IntNumber for every entry, and "0" is used when it is empty. A
			// per-entry key 3+i wins when it is set. If parsing fails, key 0 is tried and then 0.
			// With no stored properties at all, every entry gets 0.
			string spos=GetFormProperties(0),spos2="";
			if (spos=="") spos="0";
			for(int i = 0; i < IntPostype.Length; i++){
				if(GetFormPropCount()==0){
					IntPostype[i].IntNumber=0;
				}
				else{
					try{
						spos2=GetFormProperties(3+i);
						if (spos2!="")
							IntPostype[i].IntNumber=Convert.ToInt32(spos2);
						else
							IntPostype[i].IntNumber=Convert.ToInt32(spos);
					}
					catch{
						try{
							IntPostype[i].IntNumber=Convert.ToInt32(spos);
						}
						catch{
							IntPostype[i].IntNumber=0;
						}
					}
				}
			}
			try{
				spos2=GetFormProperties(1);
				if (spos2!=""){
					// An unparseable width factor is ignored and the previous DivideControls is
					// kept. Values outside 0.3–0.8 are clamped.
					DivideControls=Convert.ToDouble(spos2);
					if (DivideControls<(double)0.3)DivideControls=(double)0.3;
					if (DivideControls>(double)0.8)DivideControls=(double)0.8;
				}
			}
			catch{}
			// Only robot forms keep the Workpiece flag of the current entry.
			if (this.FormType !=AlnoTo.Parameters.Params.FormTypeEnum.Robot)
				IntPostype[IntPosValue][(int)IntPostype_Index.Workpiece]=false;
			miposmach.Checked=IntPostype[IntPosValue][(int)FPos.IntPostype_Index.Machine];
			miposcar.Checked=IntPostype[IntPosValue][(int)FPos.IntPostype_Index.Workpiece];
			miposrel.Checked=IntPostype[IntPosValue][(int)FPos.IntPostype_Index.Relative];
			miposdis.Checked=IntPostype[IntPosValue][(int)FPos.IntPostype_Index.DistToGo];
			miposend.Checked=IntPostype[IntPosValue][(int)FPos.IntPostype_Index.End];
			miposWrkpc.Checked=IntPostype[IntPosValue][(int)IntPostype_Index.WorkPiece];
			miposprog.Checked=IntPostype[IntPosValue][(int)IntPostype_Index.Program];
			SetEndRemaind(false);
			  // bLoad is still false here, so this SetIntPostype skips the layout. The second call
			  // after bLoad is set does the actual sizing.
			  SetIntPostype();
			try{
				// The rest display starts unchecked on every load.
				misubposrest.Checked=false;
			}
			catch{
				misubposrest.Checked=false;
			}
			try{
				spos2=GetFormProperties(2);
				if (spos2!="")
					misubposcurr.Checked=Convert.ToBoolean(spos2);
				else
					misubposcurr.Checked=false;
			}
			catch{
				misubposcurr.Checked=false;
			}
			// The current-value column is enabled only in PosAbs. Its space is reserved in all
			// three grids so that the rows stay aligned.
			PosAbs.SetCurrentControlEnable(misubposcurr.Checked);
			PosRemaind.SetCurrentControlEnable(false);
			PosEnd.SetCurrentControlEnable(false);
			PosAbs.SetCurrentControlSpaceEnable(misubposcurr.Checked);
			PosRemaind.SetCurrentControlSpaceEnable(misubposcurr.Checked);
			PosEnd.SetCurrentControlSpaceEnable(misubposcurr.Checked);
			if(softkeyForm!=null && Activ){
				softkeyForm.softkey.ChangeText();
			}
			// bLoad must be set before SetChannelProp and SetIntPostype so that MoveControls
			// performs the layout.
			bLoad=true;
		    SetChannelProp();
      SetIntPostype();
			SetTextUnit();
			CViewAxisList.EventViewAxisList+=new CViewAxisList.EventViewAxisListDelegate(CViewAxisList_EventViewAxisList);
			RefreshAll();
			PosAbs.DrawControls(0);
			PosRemaind.DrawControls(0);
			PosEnd.DrawControls(0);
			// The timer starts last, after the grids are filled and the axis-list event is hooked.
			TimerEnabled=true;
		}
		/// <summary>
		/// The configured base X/Y/Z axes are converted to local indices, which the tick compares
		/// with its loop index. Each global index is then replaced by the result of converting that
		/// local index back, so axX, axY and axZ hold the global index the channel actually maps.
		/// </summary>
		private void GetBaseAxisPhysLog(){
			int idx=-1;
			axX=AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseX;
			axY=AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseY;
			axZ=AlnoTo.Parameters.Params.Channel[ChannelIndex].AxBaseZ;
      axLocX=AlnoTo.Channel.Positions.CalcLocalAxisIndexFromGlobalOrigin(axX,ChannelIndex);
			axLocY=AlnoTo.Channel.Positions.CalcLocalAxisIndexFromGlobalOrigin(axY,ChannelIndex);
			axLocZ=AlnoTo.Channel.Positions.CalcLocalAxisIndexFromGlobalOrigin(axZ,ChannelIndex);
			idx=AlnoTo.Channel.Positions.CalGlobalAxisIndex(axLocX,ChannelIndex);
			if (idx !=axX){
				axX=idx;
			}
			idx=AlnoTo.Channel.Positions.CalGlobalAxisIndex(axLocY,ChannelIndex);
			if (idx !=axY){
				axY=idx;
			}
			idx=AlnoTo.Channel.Positions.CalGlobalAxisIndex(axLocZ,ChannelIndex);
			if (idx !=axZ){
				axZ=idx;
			}
		}
		private void FPos_TimerTick(object sender, EventArgs e)
		{
			// Nothing is updated while the form is not open.
			if (this.Opened==false)
				return;
			// The basic rotation, its two axes and the plane text are read afresh on every tick.
			// The caption is rebuilt from strCap and the new plane.
			dRot=AlnoTo.Channel.Positions.BasicRotInfo[ChannelIndex].RotAng;
			axLoc1=AlnoTo.Channel.Positions.BasicRotInfo[ChannelIndex].AxLog1;
			axLoc2=AlnoTo.Channel.Positions.BasicRotInfo[ChannelIndex].AxLog2;
			ax1=AlnoTo.Channel.Positions.BasicRotInfo[ChannelIndex].Ax1;
			ax2=AlnoTo.Channel.Positions.BasicRotInfo[ChannelIndex].Ax2;
			strPlane=" "+AlnoTo.Channel.Positions.PlaneInfo[ChannelIndex];
			this.Caption=strCap+strPlane;
			double Machine_ActPos=0,Meas_ComPos=0,Circval=0,Meas_ComVel=0,AbsPos_ActPos=0,DistToGo=0,EndPos=0;
			bool bDiff=false;
			bool Alpha=(!IntPostype[IntPosValue][(int)FPos.IntPostype_Index.Machine] && !IntPostype[IntPosValue][(int)FPos.IntPostype_Index.Relative]);
			double ToolRadCorr=0;
			double HLengthCorrection=0;
			bool bIgnoreDiff=false;
			int LocLengthAx=0;
			int StLengthCorrCnt=0;
			int StartCalC=0;
			// On machines with a 5D mechanical type, StartCalC is the first nonzero
			// length-correction cell of Z, then Y, then X. Base axes without a cell of their own
			// show this one later.
			if (AlnoTo.Parameters.Params.Channel[ChannelIndex].MechanicalType !=AlnoTo.Parameters.Params.Mach5DType.None){
				if (axZ > -1 && AlnoTo.Channel.Positions.AxPosAllData[axZ].LengthCellNr!=0)
					StartCalC=AlnoTo.Channel.Positions.AxPosAllData[axZ].LengthCellNr;
				if (StartCalC == 0 && axY > -1 && AlnoTo.Channel.Positions.AxPosAllData[axY].LengthCellNr!=0)
					StartCalC=AlnoTo.Channel.Positions.AxPosAllData[axY].LengthCellNr;
				if (StartCalC == 0 && axX > -1 && AlnoTo.Channel.Positions.AxPosAllData[axX].LengthCellNr!=0)
					StartCalC=AlnoTo.Channel.Positions.AxPosAllData[axX].LengthCellNr;
			}
			for(int i=0; i<AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count;i++){
				Machine_ActPos=0;
				Meas_ComPos=0;
				Circval=0;
				// The velocity-based tolerance defaults to 0.001. Otherwise it is |velocity|/1000
				// + 0.001, so a velocity of 6000 gives 6.001.
				Meas_ComVel=0.001;
				bIgnoreDiff=false;
				LocLengthAx=AlnoTo.Channel.Positions.CalGlobalAxisIndex(i,ChannelIndex);
				// While axis data is not yet valid, axis 0 is checked for an ID other than "A0".
				// Once one is found, the linear/rotary kinds are set once.
				if(bIsAxData==false && i==0){
					if (LocLengthAx >-1){
						bIsAxData=AlnoTo.Measure.Axes.AxData[LocLengthAx].AxFullID!="A0";
						if (bIsAxData)
							SetAxRotary();
					}
				}
				if (LocLengthAx > -1){
					double strokeLimit=-10,strokeLimitMin=-10;
          if (ShowLimit
            && AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].LimitPos != AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].LimitNeg
            ) {
							PosAbs.SetLimit(i,double.PositiveInfinity,AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].LimitNeg,AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].LimitPos);
					}
					// While the user drags this axis with the mouse, the last dragged value
					// replaces the measured machine position.
					if (lastMachine_ChangeByMouse==true && i==lastMachine_AxisLocal){
						Machine_ActPos=lastMachine_ActPos;
					}
					else{
						Machine_ActPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_ActPos;
					}
					if (ShowLimit)
						PosAbs.SetLimit(i,Machine_ActPos,strokeLimitMin,strokeLimit);
					// Diameter axes are halved so that the machine and commanded positions are
					// compared in the same terms.
					if (AlnoTo.Measure.Axes.AxData[LocLengthAx].Diam)
						Machine_ActPos/=(double)2;
					Meas_ComPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Meas_ComPos;
					if(AlnoTo.Measure.Axes.AxData[LocLengthAx].Diam)
						Meas_ComPos/=(double)2;
					if (AlnoTo.Measure.Axes.AxData[LocLengthAx].Rotary && AlnoTo.Measure.Axes.AxData[LocLengthAx].CircVal>0)
						Circval=AlnoTo.Measure.Axes.AxData[LocLengthAx].CircVal;
					if (AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Meas_ComVel!=0)
						Meas_ComVel=Math.Abs(AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Meas_ComVel/(double)1000);
					if (Meas_ComVel<0.001)
						Meas_ComVel=0.001;
					else
						Meas_ComVel+=0.001;
				}
				// A difference larger than the tolerance flags the axis. On rotary axes a negative
				// commanded position is first moved into range and the difference is compared
				// modulo CircVal. For example, with CircVal 360, −370 becomes −10 and then 350,
				// which matches a machine position of 350.
				bDiff=Math.Abs(Machine_ActPos-Meas_ComPos) > Meas_ComVel;
				if (Circval>0 && bDiff){
					if (Meas_ComPos<0){
						if (Meas_ComPos < -Circval)
							Meas_ComPos%=Circval;
						Meas_ComPos+=Circval;
					}
					bDiff=Math.Abs(Machine_ActPos-Meas_ComPos)%Circval > Meas_ComVel;
				}
				// Test mode, machine lock or an active block search suppress the position warning.
				if (AlnoTo.Channel.State.ChMemState[ChannelIndex].TEST==1
					|| AlnoTo.Channel.State.ChMemState[ChannelIndex].MLOCK==1
					|| AlnoTo.Channel.State.ChMemState[ChannelIndex].BlockSrchState!=AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.NoSearch){
					bDiff=false;
				}
				if (bDiff && LocLengthAx > -1){
					if (lastMachine_ChangeByMouse==false || i!=lastMachine_AxisLocal){
						if (ShowMachPosDiff && AlnoTo.Measure.Axes.AxData[LocLengthAx].Visible)
							TelmeDor.Config.Debug.Write("PosDiff A"+(LocLengthAx+1)+" : "+(Machine_ActPos-Meas_ComPos)+"/"+Meas_ComVel+" "+Meas_ComPos+" "+AlnoTo.Measure.Axes.AxData[LocLengthAx].ComVel+"/"+AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Meas_ComVel+" "+AlnoTo.Measure.Axes.AxInfo[LocLengthAx].Position+" "+AlnoTo.Measure.Axes.AxInfo[LocLengthAx].Lag+" "+AlnoTo.Measure.Axes.AxInfo[LocLengthAx].Destination);
					}
				}
				// A flagged axis gets the warning background, and every other axis gets the
				// default colour.
				if (ShowMachPosDiff==true && bDiff==true && bIgnoreDiff==false){
					PosAbs.SetBackColor(i,CalraDor.Display.ColorWarning);
				}
				else{
					PosAbs.SetBackColor(i,System.Drawing.Color.Empty);
				}
				if(LocLengthAx >-1 && LocLengthAx<AlnoTo.Channel.Positions.AxPosAllData.Length){
					if (AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].RotAx >0){
						// An axis with RotAx above 0 gets the code 20−RotAx. All other axes get 0,
						// and an angle of 0 when the index is out of range.
						PosAbs.SetRotValue(i,(byte)(20-AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].RotAx),AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].RotAngle);
					}
					else{
						PosAbs.SetRotValue(i,0,AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].RotAngle);
					}
				}
				else{
					PosAbs.SetRotValue(i,0,0);
				}
                //Slant axis
                byte slantMode = 0;
                double slantAngle = 0.0;
                // With slanting enabled, the slant axis gets mode 1 and the cartesian axis mode 2.
                // Both move up by 2 (to 3 or 4) when bit 0x00010000 of CN_2 is clear.
                if (COffsetInterface.SlantAngleValues[base.ChannelIndex].Enabled && LocLengthAx > -1 && LocLengthAx < AlnoTo.Channel.Positions.AxPosAllData.Length){

                    if (LocLengthAx == COffsetInterface.SlantAngleValues[base.ChannelIndex].AxisNrSlant){
                        slantMode = 1;
                        slantAngle = COffsetInterface.SlantAngleValues[base.ChannelIndex].AngleValue;
                    }
                    else if (LocLengthAx == COffsetInterface.SlantAngleValues[base.ChannelIndex].AxisNrCartesian){
                        slantMode = 2;
                        slantAngle = COffsetInterface.SlantAngleValues[base.ChannelIndex].AngleValue;
                    }                    
                    
                    if (slantMode > 0 && ((uint)AlnoTo.Channel.State.ChMemState[base.ChannelIndex].CN_2 & 0x00010000) == 0x00000000){
                    slantMode = (byte)(slantMode + 2);
                    }

                }

                PosAbs.SetSlantValue(i, slantMode, slantAngle);


                // The base values come from the interpreter set when the workpiece menu is
                // checked, and from the workpiece set otherwise. Rotary axes drop the radius
                // correction without a cylinder size. For the active cylinder axis (state 1 for
                // Ax1, 2 for Ax2) the correction is divided by the cylinder size.
                sbyte CylPolState=AlnoTo.Channel.State.ChMemState[ChannelIndex].CylPolState;
				if (miposWrkpc.Checked){
					AbsPos_ActPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Iptr_ActPos;
					DistToGo=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Iptr_DistToGo;
					EndPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Iptr_EndPos;
          ToolRadCorr = AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Iptr_ToolRadCorr;
				}
				else{
					AbsPos_ActPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].WorkPiece_ActPos;
					DistToGo=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].WorkPiece_DistToGo;
					EndPos= AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].WorkPiece_EndPos;
					ToolRadCorr=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].WorkPiece_ToolRadCorr;
				}
				if (AlnoTo.Measure.Axes.AxData[LocLengthAx].Rotary){
					if (AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].CylSize==0){
						ToolRadCorr=0;
					}
					else{
						if ((CylPolState==1 && AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].Ax1==LocLengthAx) 
							||(CylPolState==2 && AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].Ax2==LocLengthAx) 
							){
									ToolRadCorr/=AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].CylSize;
						}
					}
				}
				// The machine view overrides the base values and drops the radius correction.
				// Otherwise the absolute view takes the absolute set with the interpreter radius
				// correction.
				if(this.miposmach.Checked){
					AbsPos_ActPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_ActPos;
					DistToGo=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_DistToGo;
					EndPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_EndPos;
					ToolRadCorr=0;
				}
				else if(this.miposcar.Checked){
					AbsPos_ActPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].AbsPos_ActPos;
					DistToGo=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].AbsPos_DistToGo;
					EndPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].AbsPos_EndPos;
          ToolRadCorr = AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Iptr_ToolRadCorr;
					if (AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].CylSize!=0){
						if (
							(CylPolState==1 && AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].Ax1==LocLengthAx) 
							||(CylPolState==2 && AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].Ax2==LocLengthAx) 
							){
							ToolRadCorr/=AlnoTo.Channel.Positions.CylindricalInfo[ChannelIndex].CylSize;
						}
					}
					// With a basic rotation and no workpiece view, the two rotated axes are shown
					// in the rotated frame: Ax1' = Ax1·cos + Ax2·sin and Ax2' = Ax2·cos − Ax1·sin,
					// using dRot in degrees. The zero offsets are added first and, rotated,
					// removed again.
					if (miposWrkpc.Checked ==false && dRot!=0){
						if (LocLengthAx==ax1 || LocLengthAx==ax2){
							double Ax1Pos=0,Ax2Pos=0,Ax1PosLoc=0,Ax2PosLoc=0,Ax1PosEnd=0,Ax2PosEnd=0,Ax1Off=0,Ax2Off=0,Cos=System.Math.Cos(dRot/180*PIvalue),Sin=System.Math.Sin(dRot/180*PIvalue);
							if (ax1 > -1){
								Ax1Pos = AlnoTo.Channel.Positions.AxPosAllData[ax1].AbsPos_ActPos;
								if (LocLengthAx == ax1)
									Ax1Off = AlnoTo.Channel.Positions.AxPosAllData[ax1].NullShift + AlnoTo.Channel.Positions.AxPosAllData[ax1].NullSet;
								else
									Ax1Off = AlnoTo.Channel.Positions.AxPosAllData[ax1].NullShift+AlnoTo.Channel.Positions.AxPosAllData[ax1].NullSet;
								Ax1Pos+=Ax1Off;
								Ax1PosEnd = AlnoTo.Channel.Positions.AxPosAllData[ax1].AbsPos_EndPos + Ax1Off;
								if (AlnoTo.Measure.Axes.AxData[ax1].Diam){
									Ax1Pos /=2;
									Ax1PosEnd /=2;
									Ax1Off /= 2;
								}
							}
							if (ax2 > -1){
								Ax2Pos = AlnoTo.Channel.Positions.AxPosAllData[ax2].AbsPos_ActPos;
								if (LocLengthAx == ax2)
									Ax2Off = AlnoTo.Channel.Positions.AxPosAllData[ax2].NullShift + AlnoTo.Channel.Positions.AxPosAllData[ax2].NullSet;
								else
									Ax2Off = AlnoTo.Channel.Positions.AxPosAllData[ax2].NullShift+AlnoTo.Channel.Positions.AxPosAllData[ax2].NullSet;
								Ax2Pos+=Ax2Off;
								Ax2PosEnd = AlnoTo.Channel.Positions.AxPosAllData[ax2].AbsPos_EndPos + Ax2Off;
								if (AlnoTo.Measure.Axes.AxData[ax2].Diam){
									Ax2Pos /=2;
									Ax2PosEnd /=2;
									Ax2Off /= 2;
								}
							}
							Ax1PosLoc=Ax1Pos*Cos+Ax2Pos*Sin;
							Ax2PosLoc=Ax2Pos*Cos-Ax1Pos*Sin;
							double Ax1PosEndLoc=Ax1PosEnd*Cos+Ax2PosEnd*Sin,Ax2PosEndLoc=Ax2PosEnd*Cos-Ax1PosEnd*Sin;

							if (Ax1Off!=0 || Ax2Off!=0){
								if (Cos!=0){
									// Because cos² + sin² = 1, both branches reduce to the same
									// rotation of the offsets, Ax1Off' = Ax1Off·cos + Ax2Off·sin
									// and Ax2Off' = Ax2Off·cos − Ax1Off·sin. The second branch
									// avoids dividing by a zero cosine. Subtracting the rotated
									// offsets leaves the rotated raw absolute position.
									double tmpAx2Off=(Ax2Off*Cos-Ax1Off*Sin)/(Cos*Cos+Sin*Sin);
									Ax1Off=(tmpAx2Off*Sin+Ax1Off)/(Cos);
									Ax2Off=tmpAx2Off;
								}
								else{
									double Ax1OffZ=(Ax2Off*Sin+Ax1Off*Cos)/(Cos*Cos+Sin*Sin);
									double Ax2OffZ=(Ax1OffZ*Cos-Ax1Off)/(Sin);
									Ax1Off=Ax1OffZ;
									Ax2Off=Ax2OffZ;
								}
							}
							// Diameter axes were halved above and are doubled again here. The
							// remaining distance is recomputed as end minus actual in the rotated
							// frame.
							double ToCal=1;
							if (LocLengthAx==ax1){
								if (ax1 >-1 && AlnoTo.Measure.Axes.AxData[ax1].Diam)
									ToCal=(double)2;

								AbsPos_ActPos=(Ax1PosLoc-Ax1Off)*ToCal;
								EndPos=(Ax1PosEndLoc-Ax1Off)*ToCal;
								DistToGo=(EndPos-AbsPos_ActPos);
							}
							if (LocLengthAx==ax2){
								if (ax2 >-1 && AlnoTo.Measure.Axes.AxData[ax2].Diam)
									ToCal=(double)2;
								AbsPos_ActPos=(Ax2PosLoc-Ax2Off)*ToCal;
								EndPos=(Ax2PosEndLoc-Ax2Off)*ToCal;
								DistToGo=(EndPos-AbsPos_ActPos);
								
							}
						}
					}
				}
				// The relative view overrides everything else with the machine position plus the
				// offset from SetRelPosition. On axes with a circular range, both values wrap into
				// [0, CircVal) unless the Workpiece flag is set. For example, with CircVal 360,
				// 370 becomes 10 and −20 becomes 340.
				if(this.miposrel.Checked){
					AbsPos_ActPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_ActPos+RelPosOffset[LocLengthAx];
					DistToGo=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_DistToGo;
					EndPos=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].Machine_EndPos+RelPosOffset[LocLengthAx];
					try{
						Circval=AlnoTo.Measure.Axes.AxData[LocLengthAx].CircVal;
						if (Circval>0 && !IntPostype[IntPosValue][(int)IntPostype_Index.Workpiece]){
							AbsPos_ActPos=AbsPos_ActPos%Circval;
							if (AbsPos_ActPos <0)
								AbsPos_ActPos+=Circval;
							EndPos=EndPos%Circval;
							if (EndPos <0)
								EndPos+=Circval;
						}
					}
					catch{}
				}
				// With G40position set, the radius correction is removed from both the actual and
				// the end position.
				if (G40position==true)
					AbsPos_ActPos-=ToolRadCorr;
				if (G40position==true)
					EndPos-=ToolRadCorr;
				PosAbs.SetValue(i,AbsPos_ActPos);
				// The H column shows the active length correction, or the dynamic one in the
				// workpiece and absolute views. Mill forms also show the absolute cell number, and
				// other forms pass −1 and false.
				HLengthCorrection=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].ActLengthCorr;
        if (miposWrkpc.Checked || miposcar.Checked)
					  HLengthCorrection=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].DynLengthCorr;
        if (FormType == AlnoTo.Parameters.Params.FormTypeEnum.Mill){
					StLengthCorrCnt=AlnoTo.Channel.Positions.AxPosAllData[LocLengthAx].LengthCellNr;
					if (miposWrkpc.Checked || miposcar.Checked){
						if (AlnoTo.Parameters.Params.Channel[ChannelIndex].MechanicalType !=AlnoTo.Parameters.Params.Mach5DType.None){
							if (i==axLocX || i==axLocY || i==axLocZ){
								if (StLengthCorrCnt==0)
									StLengthCorrCnt=StartCalC;
							}
						}
					}
					PosAbs.SetHValue(i,System.Math.Abs(StLengthCorrCnt),HLengthCorrection,true);
				}
				else{
					PosAbs.SetHValue(i,-1,HLengthCorrection,false);
				}
				
					
				// The remaining and end grids are filled only when their view or the rest display
				// is checked.
				if( miposdis.Checked || misubposrest.Checked){
					PosRemaind.SetValue(i,DistToGo);
				}
				if( miposend.Checked || misubposrest.Checked){
					PosEnd.SetValue(i,EndPos);
				}

				// The last displayed absolute value per local axis is kept in AbsPos, which is
				// added on first use.
				if(AbsPos.ContainsKey(i)){
					AbsPos[i]=AbsPos_ActPos;
				}
				else{
					AbsPos.Add(i,AbsPos_ActPos);
				}

				// On platform 3 or in NCT300 mode, the real current and torque limit are shown.
				// Otherwise the value is 0 while the machine is off, a random value below 200
				// while the axis has a commanded velocity, and 12 when it stands still, always
				// with a limit of 180.
				if (AlnoTo.Direct.Config.NCplatformID == 3
                  || AlnoTo.Direct.Config.NCT300Mode
                  ){
					PosAbs.SetCurrentValue(i,AlnoTo.Measure.Axes.AxData[LocLengthAx].CurVal,AlnoTo.Measure.Axes.AxData[LocLengthAx].TorqueLimit);
				}
				else{
					int Current=0;
					if (AlnoTo.Common.State.MchOn==true){
						if(AlnoTo.Measure.Axes.AxData[LocLengthAx].ComVel !=0){
							Current=rand.Next(200);
						}
						else{
							Current=12;
						}
					}
					PosAbs.SetCurrentValue(i,Current,(float)180);
				}
			}
      // The fixed 5-axis angles are written to the reserved rows 100 and 101 of PosAbs and PosEnd.
      if (COffsetInterface.Ax5FixAngleFirst[ChannelIndex].Enabled) {
				PosAbs.SetValue(100,COffsetInterface.Ax5FixAngleFirst[ChannelIndex].AngleValue);
				PosEnd.SetValue(100,COffsetInterface.Ax5FixAngleFirst[ChannelIndex].AngleValue);
			}
      if (COffsetInterface.Ax5FixAngleSec[ChannelIndex].Enabled) {
				PosAbs.SetValue(101,COffsetInterface.Ax5FixAngleSec[ChannelIndex].AngleValue);
				PosEnd.SetValue(101,COffsetInterface.Ax5FixAngleSec[ChannelIndex].AngleValue);
			}
		}
		/// <summary>
		/// Each axis is marked linear or rotary in all three grids. Any exception ends the loop
		/// silently, so later axes keep their previous kind.
		/// </summary>
		private void SetAxRotary()
		{
			//Logic axis index
			int LocLengthAx=-1;
			try{
				for(int i=0; i<AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count;i++){
					LocLengthAx=AlnoTo.Channel.Positions.CalGlobalAxisIndex(i,ChannelIndex);
					PosAbs.SetLinear(i,AlnoTo.Measure.Axes.AxData[LocLengthAx].Rotary==false);
					PosRemaind.SetLinear(i,AlnoTo.Measure.Axes.AxData[LocLengthAx].Rotary==false);
					PosEnd.SetLinear(i,AlnoTo.Measure.Axes.AxData[LocLengthAx].Rotary==false);
				}
			}
			catch{}
		}
		/// <summary>
		/// The set-value menu check follows whether a text box is open, and the softkey texts are
		/// refreshed while the form is active.
		/// </summary>
		private void EventTextBoxOpened(bool Value,System.EventArgs e)
		{
			miposset.Checked=Value;
			if(softkeyForm!=null && Activ){
				softkeyForm.softkey.ChangeText();
			}
		}
		private void EventTextBoxMove(TelmeDor.QuataVelControl sender,int LocalAxisIndex,int Direction,double Value,System.EventArgs e)
		{
			// Left and right jump to the same axis in the other of PosAbs and PosEnd. Up and down
			// move within the sender. An index of −1 is ignored, and PosRemaind has no left/right
			// partner.
			switch(Direction){
				case 1://left
				case 3://right
					if (LocalAxisIndex>-1){
						if(sender == PosAbs){
							PosEnd.OpenTextBox(LocalAxisIndex);
						}
						if(sender == PosEnd){
							PosAbs.OpenTextBox(LocalAxisIndex);
						}
					}
					break;
				case 2://up
					if (LocalAxisIndex>-1){
						sender.OpenPreviousTextBox();
					}
					break;
				case 4://down
					if (LocalAxisIndex>-1){
						sender.OpenNextTextBox();
					}
					break;
			}
		}
		private void EventVScrollValue(int VScrollValue,object sender,System.EventArgs e){
			// Only a grid whose scroll bar is visible drives the scrolling. MoveControls gives the
			// bar to the rightmost grid, and the others copy its value so that the rows stay
			// aligned.
			if(((QuataVelControl)sender).VscrollVisible==true){
				if((QuataVelControl)sender!=PosAbs){
					PosAbs.VScrollValue=VScrollValue;
				}
				if((QuataVelControl)sender!=PosRemaind){
					PosRemaind.VScrollValue=VScrollValue;
				}
				if((QuataVelControl)sender!=PosEnd){
					PosEnd.VScrollValue=VScrollValue;
				}
			}
		}
	}
}
