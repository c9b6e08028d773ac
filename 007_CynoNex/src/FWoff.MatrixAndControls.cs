using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Diagnostics;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using CalraDor;
using static System.Math;

namespace CynoNex
{
    public partial class FWoff : TouchForm
	{

        private void CalcMatrix(double fi1, double fi2)
		{
			fi1 = fi1 / 180.0 * PIvalue;
			if (RD1)
			{
				fi1 = -1.0 * fi1;
			}
			CMatrixVector aVector;
			CMatrixVector bVector;
			CMatrixVector cVector;
			switch (axRotDirFirst)
			{
			case 1:
				aVector = new CMatrixVector(1.0, 0.0, 0.0);
				bVector = new CMatrixVector(0.0, Cos(fi1), 0.0 - Sin(fi1));
				cVector = new CMatrixVector(0.0, Sin(fi1), Cos(fi1));
				matrix1 = new CMatrix(aVector, bVector, cVector);
				break;
			case 2:
				aVector = new CMatrixVector(Cos(fi1), 0.0, Sin(fi1));
				bVector = new CMatrixVector(0.0, 1.0, 0.0);
				cVector = new CMatrixVector(0.0 - Sin(fi1), 0.0, Cos(fi1));
				matrix1 = new CMatrix(aVector, bVector, cVector);
				break;
			case 3:
				aVector = new CMatrixVector(Cos(fi1), 0.0 - Sin(fi1), 0.0);
				bVector = new CMatrixVector(Sin(fi1), Cos(fi1), 0.0);
				cVector = new CMatrixVector(0.0, 0.0, 1.0);
				matrix1 = new CMatrix(aVector, bVector, cVector);
				break;
			case 4:
			{
				aVector = new CMatrixVector(1.0, 0.0, 0.0);
				bVector = new CMatrixVector(0.0, Cos(fi1), 0.0 - Sin(fi1));
				cVector = new CMatrixVector(0.0, Sin(fi1), Cos(fi1));
				CMatrix lhs = new CMatrix(aVector, bVector, cVector);
				CMatrixVector aVector2 = new CMatrixVector(Cos(dRot1Angle), 0.0 - Sin(dRot1Angle), 0.0);
				CMatrixVector bVector2 = new CMatrixVector(Sin(dRot1Angle), Cos(dRot1Angle), 0.0);
				CMatrixVector cVector2 = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix rhs = new CMatrix(aVector2, bVector2, cVector2);
				CMatrixVector aVector3 = new CMatrixVector(Cos(0.0 - dRot1Angle), 0.0 - Sin(0.0 - dRot1Angle), 0.0);
				CMatrixVector bVector3 = new CMatrixVector(Sin(0.0 - dRot1Angle), Cos(0.0 - dRot1Angle), 0.0);
				CMatrixVector cVector3 = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix rhs2 = new CMatrix(aVector3, bVector3, cVector3);
				matrix1 = rhs * lhs * rhs2;
				break;
			}
			case 5:
			{
				aVector = new CMatrixVector(Cos(fi1), 0.0, Sin(fi1));
				bVector = new CMatrixVector(0.0, 1.0, 0.0);
				cVector = new CMatrixVector(0.0 - Sin(fi1), 0.0, Cos(fi1));
				CMatrix lhs2 = new CMatrix(aVector, bVector, cVector);
				CMatrixVector aVector4 = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector bVector4 = new CMatrixVector(0.0, Cos(dRot1Angle), 0.0 - Sin(dRot1Angle));
				CMatrixVector cVector4 = new CMatrixVector(0.0, Sin(dRot1Angle), Cos(dRot1Angle));
				CMatrix rhs3 = new CMatrix(aVector4, bVector4, cVector4);
				CMatrixVector aVector5 = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector bVector5 = new CMatrixVector(0.0, Cos(0.0 - dRot1Angle), 0.0 - Sin(0.0 - dRot1Angle));
				CMatrixVector cVector5 = new CMatrixVector(0.0, Sin(0.0 - dRot1Angle), Cos(0.0 - dRot1Angle));
				CMatrix rhs4 = new CMatrix(aVector5, bVector5, cVector5);
				matrix1 = rhs3 * lhs2 * rhs4;
				break;
			}
			case 6:
			{
				aVector = new CMatrixVector(Cos(fi1), 0.0 - Sin(fi1), 0.0);
				bVector = new CMatrixVector(Sin(fi1), Cos(fi1), 0.0);
				cVector = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix lhs3 = new CMatrix(aVector, bVector, cVector);
				CMatrixVector aVector6 = new CMatrixVector(Cos(dRot1Angle), 0.0, Sin(dRot1Angle));
				CMatrixVector bVector6 = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector cVector6 = new CMatrixVector(0.0 - Sin(dRot1Angle), 0.0, Cos(dRot1Angle));
				CMatrix rhs5 = new CMatrix(aVector6, bVector6, cVector6);
				CMatrixVector aVector7 = new CMatrixVector(Cos(0.0 - dRot1Angle), 0.0, Sin(0.0 - dRot1Angle));
				CMatrixVector bVector7 = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector cVector7 = new CMatrixVector(0.0 - Sin(0.0 - dRot1Angle), 0.0, Cos(0.0 - dRot1Angle));
				CMatrix rhs6 = new CMatrix(aVector7, bVector7, cVector7);
				matrix1 = rhs5 * lhs3 * rhs6;
				break;
			}
			}
			fi2 = fi2 / 180.0 * PIvalue;
			if (RD2)
			{
				fi2 = -1.0 * fi2;
			}
			if (Config.Debug.CountNr == 1)
			{
				Config.Debug.Write("fi1: " + fi1 + " fi2: " + fi2 + " dir1:" + axRotDirFirst + " dir2:" + axRotDirSec);
			}
			switch (axRotDirSec)
			{
			case 1:
				aVector = new CMatrixVector(1.0, 0.0, 0.0);
				bVector = new CMatrixVector(0.0, Cos(fi2), 0.0 - Sin(fi2));
				cVector = new CMatrixVector(0.0, Sin(fi2), Cos(fi2));
				matrix2 = new CMatrix(aVector, bVector, cVector);
				break;
			case 2:
				aVector = new CMatrixVector(Cos(fi2), 0.0, Sin(fi2));
				bVector = new CMatrixVector(0.0, 1.0, 0.0);
				cVector = new CMatrixVector(0.0 - Sin(fi2), 0.0, Cos(fi2));
				matrix2 = new CMatrix(aVector, bVector, cVector);
				break;
			case 3:
				aVector = new CMatrixVector(Cos(fi2), 0.0 - Sin(fi2), 0.0);
				bVector = new CMatrixVector(Sin(fi2), Cos(fi2), 0.0);
				cVector = new CMatrixVector(0.0, 0.0, 1.0);
				matrix2 = new CMatrix(aVector, bVector, cVector);
				break;
			case 4:
			{
				aVector = new CMatrixVector(1.0, 0.0, 0.0);
				bVector = new CMatrixVector(0.0, Cos(fi2), 0.0 - Sin(fi2));
				cVector = new CMatrixVector(0.0, Sin(fi2), Cos(fi2));
				CMatrix lhs4 = new CMatrix(aVector, bVector, cVector);
				CMatrixVector aVector8 = new CMatrixVector(Cos(dRot2Angle), 0.0 - Sin(dRot2Angle), 0.0);
				CMatrixVector bVector8 = new CMatrixVector(Sin(dRot2Angle), Cos(dRot2Angle), 0.0);
				CMatrixVector cVector8 = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix rhs7 = new CMatrix(aVector8, bVector8, cVector8);
				CMatrixVector aVector9 = new CMatrixVector(Cos(0.0 - dRot2Angle), 0.0 - Sin(0.0 - dRot2Angle), 0.0);
				CMatrixVector bVector9 = new CMatrixVector(Sin(0.0 - dRot2Angle), Cos(0.0 - dRot2Angle), 0.0);
				CMatrixVector cVector9 = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix rhs8 = new CMatrix(aVector9, bVector9, cVector9);
				matrix2 = rhs7 * lhs4 * rhs8;
				break;
			}
			case 5:
			{
				aVector = new CMatrixVector(Cos(fi2), 0.0, Sin(fi2));
				bVector = new CMatrixVector(0.0, 1.0, 0.0);
				cVector = new CMatrixVector(0.0 - Sin(fi2), 0.0, Cos(fi2));
				CMatrix lhs5 = new CMatrix(aVector, bVector, cVector);
				CMatrixVector aVector10 = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector bVector10 = new CMatrixVector(0.0, Cos(dRot2Angle), 0.0 - Sin(dRot2Angle));
				CMatrixVector cVector10 = new CMatrixVector(0.0, Sin(dRot2Angle), Cos(dRot2Angle));
				CMatrix rhs9 = new CMatrix(aVector10, bVector10, cVector10);
				CMatrixVector aVector11 = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector bVector11 = new CMatrixVector(0.0, Cos(0.0 - dRot2Angle), 0.0 - Sin(0.0 - dRot2Angle));
				CMatrixVector cVector11 = new CMatrixVector(0.0, Sin(0.0 - dRot2Angle), Cos(0.0 - dRot2Angle));
				CMatrix rhs10 = new CMatrix(aVector11, bVector11, cVector11);
				matrix2 = rhs9 * lhs5 * rhs10;
				break;
			}
			case 6:
			{
				aVector = new CMatrixVector(Cos(fi2), 0.0 - Sin(fi2), 0.0);
				bVector = new CMatrixVector(Sin(fi2), Cos(fi2), 0.0);
				cVector = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix lhs6 = new CMatrix(aVector, bVector, cVector);
				CMatrixVector aVector12 = new CMatrixVector(Cos(dRot2Angle), 0.0, Sin(dRot2Angle));
				CMatrixVector bVector12 = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector cVector12 = new CMatrixVector(0.0 - Sin(dRot2Angle), 0.0, Cos(dRot2Angle));
				CMatrix rhs11 = new CMatrix(aVector12, bVector12, cVector12);
				CMatrixVector aVector13 = new CMatrixVector(Cos(0.0 - dRot2Angle), 0.0, Sin(0.0 - dRot2Angle));
				CMatrixVector bVector13 = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector cVector13 = new CMatrixVector(0.0 - Sin(0.0 - dRot2Angle), 0.0, Cos(0.0 - dRot2Angle));
				CMatrix rhs12 = new CMatrix(aVector13, bVector13, cVector13);
				matrix2 = rhs11 * lhs6 * rhs12;
				break;
			}
			}
		}
		
		private void GetAxisDiamIs()
		{
			int num = 0;
			for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
			{
				num = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
				if (AlnoTo.Measure.Axes.AxData[num].Diam)
				{
					bDiam = true;
					return;
				}
			}
			bDiam = false;
		}

		private void SetControlFont()
		{
			DefaultFontSize = base.ClientSizeMain.Width / 36 * Config.ScaleDPI;
			Newfont1 = new Font(FontType, DefaultFontSize);
			if (Newfont1.Size > 15f)
			{
				Newfont2 = new Font(FontType, 15f);
			}
			else
			{
				Newfont2 = Newfont1;
			}
			LGeom.Font = Newfont2;
			LWear.Font = Newfont2;
			LTooloffset.Font = LGeom.Font;
			LWorkoffset.Font = LGeom.Font;
			LRefaxis.Font = LGeom.Font;
			LMachpos.Font = LGeom.Font;
			LAbspos.Font = LGeom.Font;
			LTooloffsetTb.Font = Newfont1;
			LWorkoffsetTb.Font = Newfont1;
			LRefaxisTb.Font = Newfont1;
			textBoxNr.Font = Newfont1;
			comboQValue.Font = Newfont1;
			labelQValue.Font = Newfont1;
			if (CViewAxisList.GetViewAxisListCount(ChannelIndex) == 0)
			{
				Newfont1 = new Font(FontType, DefaultFontSize, fontstyleNr);
				posRGeo.Font = Newfont1;
				posRWear.Font = posRGeo.Font;
			}
			labelR.Font = posRGeo.Font;
		}
		
		private void SetControlSize()
		{
			int num = 0;
			if (base.ClientSizeMain != WindowsSize)
			{
				clientSize = base.ClientSizeMain;
				num = textBoxNr.Height;
				if (num > 36)
				{
					num = 36;
				}
				LMachpos.Size = new Size((clientSize.Width - 12) / 2, num);
				LAbspos.Size = LMachpos.Size;
				int num2 = clientSize.Width / 3;
				LWorkoffset.Size = new Size(num2 - 1, num);
				LTooloffset.Size = new Size(3 * (clientSize.Width - 14) / 12, textBoxNr.Height);
				LTooloffsetTb.Size = new Size(num2 - LTooloffset.Width, textBoxNr.Height);
				LRefaxis.Size = new Size(3 * (clientSize.Width - 14) / 12, textBoxNr.Height);
				LRefaxisTb.Size = new Size(num2 - LRefaxis.Width, textBoxNr.Height);
				LWorkoffsetTb.Size = new Size(num2 - 1, textBoxNr.Height);
				RWorkoffsetTb = new Rectangle(LWorkoffsetTb.Left, LWorkoffsetTb.Top, LWorkoffsetTb.Width, textBoxNr.Height);
				LGeom.Size = new Size(num2 - 1, num);
				LWear.Size = new Size(clientSize.Width - 2 * num2, num);
				comboQValue.Size = LWorkoffsetTb.Size;
				heightRQ = 0;
				if (bNeedRQ)
				{
					heightRQ = comboQValue.Height;
				}
				if (bEnCommonCalc)
				{
					if (clientSize.Width < 315)
					{
						sizeComPict = 4;
					}
					else if (clientSize.Width < 400)
					{
						sizeComPict = 8;
					}
					else if (clientSize.Width < 500)
					{
						sizeComPict = 16;
					}
					else
					{
						sizeComPict = 32;
					}
				}
				else
				{
					sizeComPict = 0;
				}
				int num3 = clientSize.Height - (LMachpos.Height + LWorkoffset.Height + LWorkoffsetTb.Height + heightRQ);
				int num4 = (clientSize.Width - scrollSize - sizeComPict) / 2;
				int num5 = num2;
				int num6 = num3 * num4 / (num4 + num5);
				int num7 = num3 * num5 / (num4 + num5);
				PosAbs.Size = new Size(num4 + scrollSize + sizeComPict, num6);
				PosMach.Size = new Size(num4, num6);
				PosToffg.Size = new Size(num5 - 1, num7);
				PosToffw.Size = new Size(num5 - 1, num7);
				PosWoff.Size = new Size(num5 - 1, num7);
				ControlRatio = (double)PosMach.Height / (double)PosWoff.Height;
			}
		}
		
		private void SetControlText()
		{
			if (base.MultiChannel)
			{
				PosMach.SetChannelIndex(ChannelIndex, true);
				PosAbs.SetChannelIndex(ChannelIndex, true);
				PosWoff.SetChannelIndex(ChannelIndex, false);
			}
			else
			{
				PosMach.SetChannelIndex(ChannelIndex, false);
				PosAbs.SetChannelIndex(ChannelIndex, false);
				PosWoff.SetChannelIndex(ChannelIndex, false);
			}
			int num = -1;
			for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
			{
				num = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
				SetAxisText(num, i);
			}
		}
		
		private void SetLengthFrac(int axisLocal, int length)
		{
			PosMach.SetLengthFrac(axisLocal, length);
			PosAbs.SetLengthFrac(axisLocal, length);
			PosWoff.SetLengthFrac(axisLocal, length);
			PosToffg.SetLengthFrac(axisLocal, length);
			PosToffw.SetLengthFrac(axisLocal, length);
		}
		
		private void SetControlLocation()
		{
			_ = (clientSize.Width - scrollSize - LMachpos.Width - LAbspos.Width) / 3;
			int num = (clientSize.Height - LMachpos.Height - LWorkoffset.Height - LWorkoffsetTb.Height - heightRQ - PosMach.Height - PosWoff.Height) / 5;
			int num2 = clientSize.Height - (LMachpos.Height + LWorkoffset.Height + LWorkoffsetTb.Height + heightRQ + PosMach.Height + PosWoff.Height + 6 * num);
			int num3 = (LAbspos.Height - heightBmp) / 2;
			if (num3 < 0)
			{
				num3 = 0;
			}
			LMachpos.Location = new Point(0, num + num2 / 2);
			LAbspos.Location = new Point(clientSize.Width - LAbspos.Width, LMachpos.Top);
			pictMode.Bounds = new Rectangle(LMachpos.Left + LMachpos.Width, LAbspos.Top, LAbspos.Height - num3 * 2, LAbspos.Height);
			int num4 = LAbspos.Top + LAbspos.Height + num;
			PosMach.Location = new Point(0, num4);
			PosAbs.Location = new Point(PosMach.Width, num4);
			num4 = PosMach.Top + PosMach.Height + num;
			int num5 = (clientSize.Width - scrollSize - LWorkoffset.Width - LTooloffset.Width - LTooloffsetTb.Width - LRefaxis.Width - LRefaxisTb.Width) / 6;
			if (NewEnReplaceLoc)
			{
				int num6 = clientSize.Width / 3;
				if (bStateWork)
				{
					panelTootlG.Bounds = new Rectangle(0, num4, num6, base.Height - num4);
					panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, num4, num6, base.Height - num4);
					panelNp.Bounds = new Rectangle(panelTootlW.Left + panelTootlW.Width - 1, num4, base.Width - panelTootlW.Left - panelTootlW.Width, base.Height - num4);
				}
				else
				{
					panelNp.Bounds = new Rectangle(0, num4, num6, base.Height - num4);
					panelTootlG.Bounds = new Rectangle(panelNp.Width - 1, num4, num6, base.Height - num4);
					panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, num4, base.Width - panelTootlG.Left - panelTootlG.Width, base.Height - num4);
				}
			}
			else
			{
				panelNp.Bounds = new Rectangle(0, num4, base.Width / 3, base.Height - num4);
				panelTootlG.Bounds = new Rectangle(panelNp.Width - 1, num4, base.Width / 3, base.Height - num4);
				panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, num4, base.Width - panelTootlG.Left - panelTootlG.Width, base.Height - num4);
			}
			LWorkoffset.Location = new Point(1, 1 + num2 / 2);
			LTooloffset.Location = new Point(1, LWorkoffset.Top);
			LTooloffsetTb.Location = new Point(LTooloffset.Left + LTooloffset.Width, LTooloffset.Top);
			locToolNr = new Point(LTooloffsetTb.Left + panelTootlG.Left, LTooloffsetTb.Top + panelTootlG.Top);
			LRefaxis.Location = new Point(1, LTooloffsetTb.Top);
			LRefaxisTb.Location = new Point(LRefaxis.Left + LRefaxis.Width, LRefaxis.Top);
			_ = (clientSize.Width - LWorkoffsetTb.Width - LGeom.Width - LWear.Width) / 2;
			LGeom.Location = new Point(1, LTooloffsetTb.Top + LTooloffsetTb.Height + num);
			LWear.Location = new Point(1, LGeom.Top);
			LWorkoffsetTb.Location = new Point(1, LGeom.Top);
			if (NewEnReplaceLoc)
			{
				LWorkoffsetTb.Location = new Point(1, 1 + num2 / 2);
				LWorkoffset.Location = new Point(1, LGeom.Top);
			}
			locWorkNr = new Point(LWorkoffsetTb.Left + panelNp.Left, LWorkoffsetTb.Top + panelNp.Top);
			RWorkoffsetTb = new Rectangle(LWorkoffsetTb.Left, LWorkoffsetTb.Top, LWorkoffsetTb.Width, textBoxNr.Height);
			num4 = LWear.Top + LWear.Height + heightRQ + num;
			PosWoff.Location = new Point(1, num4);
			PosToffg.Location = new Point(1, num4);
			PosToffw.Location = new Point(1, num4);
			if (NewEnReplaceLoc)
			{
				labelQValue.Bounds = new Rectangle(LWorkoffset.Left, LWorkoffset.Top + LWorkoffset.Height, LWorkoffsetTb.Width, LWorkoffsetTb.Height);
			}
			else
			{
				labelQValue.Bounds = new Rectangle(LWorkoffsetTb.Left, LWorkoffsetTb.Top + LWorkoffsetTb.Height, LWorkoffsetTb.Width, LWorkoffsetTb.Height);
			}
			comboQValue.Bounds = labelQValue.Bounds;
			labelR.Bounds = new Rectangle(LGeom.Left + initleft, LGeom.Top + LGeom.Height, PosToffg.TextBoxSize.Left - initleft, labelQValue.Height);
			PosToffw.InitLeft = labelR.Width / 2;
			posRGeo.Bounds = new Rectangle(labelR.Left + labelR.Width, LGeom.Top + LGeom.Height, LGeom.Width - initleft - labelR.Width, labelQValue.Height);
			posRWear.Bounds = new Rectangle(LWear.Left + PosToffw.InitLeft, LWear.Top + LWear.Height, LWear.Width - initleft, labelQValue.Height);
			labelActG.Bounds = LTooloffsetTb.Bounds;
			labelActW.Bounds = LRefaxisTb.Bounds;
		}

		private void SetPosLabelColor()
		{
			int num = -1;
			for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
			{
				num = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
				SetAxisLabelColor(num, i);
			}
		}
    }
}
