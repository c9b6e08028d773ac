/*
 * Builds two 3×3 rotation matrices from a pair of angles given in degrees, and lays out the fonts,
 * sizes and positions of the position and offset displays on the form. CalcMatrix stores its
 * results in the matrix1 and matrix2 fields, choosing each matrix by an axis code. GetAxisDiamIs
 * sets bDiam from the current channel's axes. SetControlSize stores clientSize and heightRQ and
 * sizes the controls, and SetControlLocation then reads those values and sizes, so sizing has to
 * run before placement. The per-axis methods walk the channel's local axis list and map each local
 * index to a global one with CalGlobalAxisIndex.
 */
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

        /// <summary>
        /// Each angle is converted from degrees to radians (with PIvalue as π, 90 becomes π/2),
        /// negated when RD1 or RD2 is set, and turned into a matrix chosen by axRotDirFirst or
        /// axRotDirSec. Codes 1–3 give plain rotations about x, y and z. Codes 4–6 wrap that
        /// rotation between a tilt and its inverse. Any other code leaves the matrix field at its
        /// previous value, because neither switch has a default.
        /// </summary>
        private void CalcMatrix(double fi1, double fi2)
		{
			fi1 = fi1 / 180.0 * PIvalue;
			// RD1 reverses the rotation direction by flipping the sign of the angle before any
			// sine or cosine is taken.
			if (RD1)
			{
				fi1 = -1.0 * fi1;
			}
			CMatrixVector aVector;
			CMatrixVector bVector;
			CMatrixVector cVector;
			switch (axRotDirFirst)
			{
			// Example for code 3 with fi1 = 90°: the vectors become (0,-1,0), (1,0,0), (0,0,1).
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
				CMatrix rotation = new CMatrix(aVector, bVector, cVector);
				// dRot1Angle goes straight into Cos and Sin without conversion, so it is taken as
				// radians, unlike fi1. In case 4 the tilt has the z-rotation pattern.
				CMatrixVector tiltA = new CMatrixVector(Cos(dRot1Angle), 0.0 - Sin(dRot1Angle), 0.0);
				CMatrixVector tiltB = new CMatrixVector(Sin(dRot1Angle), Cos(dRot1Angle), 0.0);
				CMatrixVector tiltC = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix tilt = new CMatrix(tiltA, tiltB, tiltC);
				// tiltBack uses the negated tilt angle, so it is the inverse of tilt. When
				// dRot1Angle is 0, both tilt matrices have identity entries and the result matches
				// case 1.
				CMatrixVector tiltBackA = new CMatrixVector(Cos(0.0 - dRot1Angle), 0.0 - Sin(0.0 - dRot1Angle), 0.0);
				CMatrixVector tiltBackB = new CMatrixVector(Sin(0.0 - dRot1Angle), Cos(0.0 - dRot1Angle), 0.0);
				CMatrixVector tiltBackC = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix tiltBack = new CMatrix(tiltBackA, tiltBackB, tiltBackC);
				// The order tilt, rotation, tiltBack matters, because matrix products do not
				// commute.
				matrix1 = tilt * rotation * tiltBack;
				break;
			}
			case 5:
			{
				aVector = new CMatrixVector(Cos(fi1), 0.0, Sin(fi1));
				bVector = new CMatrixVector(0.0, 1.0, 0.0);
				cVector = new CMatrixVector(0.0 - Sin(fi1), 0.0, Cos(fi1));
				CMatrix rotation = new CMatrix(aVector, bVector, cVector);
				// In case 5 the y rotation is wrapped by an x-pattern tilt. In case 6 the z
				// rotation is wrapped by a y-pattern tilt.
				CMatrixVector tiltA = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector tiltB = new CMatrixVector(0.0, Cos(dRot1Angle), 0.0 - Sin(dRot1Angle));
				CMatrixVector tiltC = new CMatrixVector(0.0, Sin(dRot1Angle), Cos(dRot1Angle));
				CMatrix tilt = new CMatrix(tiltA, tiltB, tiltC);
				CMatrixVector tiltBackA = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector tiltBackB = new CMatrixVector(0.0, Cos(0.0 - dRot1Angle), 0.0 - Sin(0.0 - dRot1Angle));
				CMatrixVector tiltBackC = new CMatrixVector(0.0, Sin(0.0 - dRot1Angle), Cos(0.0 - dRot1Angle));
				CMatrix tiltBack = new CMatrix(tiltBackA, tiltBackB, tiltBackC);
				matrix1 = tilt * rotation * tiltBack;
				break;
			}
			case 6:
			{
				aVector = new CMatrixVector(Cos(fi1), 0.0 - Sin(fi1), 0.0);
				bVector = new CMatrixVector(Sin(fi1), Cos(fi1), 0.0);
				cVector = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix rotation = new CMatrix(aVector, bVector, cVector);
				CMatrixVector tiltA = new CMatrixVector(Cos(dRot1Angle), 0.0, Sin(dRot1Angle));
				CMatrixVector tiltB = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector tiltC = new CMatrixVector(0.0 - Sin(dRot1Angle), 0.0, Cos(dRot1Angle));
				CMatrix tilt = new CMatrix(tiltA, tiltB, tiltC);
				CMatrixVector tiltBackA = new CMatrixVector(Cos(0.0 - dRot1Angle), 0.0, Sin(0.0 - dRot1Angle));
				CMatrixVector tiltBackB = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector tiltBackC = new CMatrixVector(0.0 - Sin(0.0 - dRot1Angle), 0.0, Cos(0.0 - dRot1Angle));
				CMatrix tiltBack = new CMatrix(tiltBackA, tiltBackB, tiltBackC);
				matrix1 = tilt * rotation * tiltBack;
				break;
			}
			}
			// The second angle follows the same degree-to-radian conversion and sign rule as the
			// first, using RD2.
			fi2 = fi2 / 180.0 * PIvalue;
			if (RD2)
			{
				fi2 = -1.0 * fi2;
			}
			// The angles logged here are already in radians and possibly negated. They are written
			// only while Debug.CountNr equals 1.
			if (Config.Debug.CountNr == 1)
			{
				Config.Debug.Write("fi1: " + fi1 + " fi2: " + fi2 + " dir1:" + axRotDirFirst + " dir2:" + axRotDirSec);
			}
			// Mirrors the first switch, with axRotDirSec and dRot2Angle filling matrix2.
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
				CMatrix rotation = new CMatrix(aVector, bVector, cVector);
				CMatrixVector tiltA = new CMatrixVector(Cos(dRot2Angle), 0.0 - Sin(dRot2Angle), 0.0);
				CMatrixVector tiltB = new CMatrixVector(Sin(dRot2Angle), Cos(dRot2Angle), 0.0);
				CMatrixVector tiltC = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix tilt = new CMatrix(tiltA, tiltB, tiltC);
				CMatrixVector tiltBackA = new CMatrixVector(Cos(0.0 - dRot2Angle), 0.0 - Sin(0.0 - dRot2Angle), 0.0);
				CMatrixVector tiltBackB = new CMatrixVector(Sin(0.0 - dRot2Angle), Cos(0.0 - dRot2Angle), 0.0);
				CMatrixVector tiltBackC = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix tiltBack = new CMatrix(tiltBackA, tiltBackB, tiltBackC);
				matrix2 = tilt * rotation * tiltBack;
				break;
			}
			case 5:
			{
				aVector = new CMatrixVector(Cos(fi2), 0.0, Sin(fi2));
				bVector = new CMatrixVector(0.0, 1.0, 0.0);
				cVector = new CMatrixVector(0.0 - Sin(fi2), 0.0, Cos(fi2));
				CMatrix rotation = new CMatrix(aVector, bVector, cVector);
				CMatrixVector tiltA = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector tiltB = new CMatrixVector(0.0, Cos(dRot2Angle), 0.0 - Sin(dRot2Angle));
				CMatrixVector tiltC = new CMatrixVector(0.0, Sin(dRot2Angle), Cos(dRot2Angle));
				CMatrix tilt = new CMatrix(tiltA, tiltB, tiltC);
				CMatrixVector tiltBackA = new CMatrixVector(1.0, 0.0, 0.0);
				CMatrixVector tiltBackB = new CMatrixVector(0.0, Cos(0.0 - dRot2Angle), 0.0 - Sin(0.0 - dRot2Angle));
				CMatrixVector tiltBackC = new CMatrixVector(0.0, Sin(0.0 - dRot2Angle), Cos(0.0 - dRot2Angle));
				CMatrix tiltBack = new CMatrix(tiltBackA, tiltBackB, tiltBackC);
				matrix2 = tilt * rotation * tiltBack;
				break;
			}
			case 6:
			{
				aVector = new CMatrixVector(Cos(fi2), 0.0 - Sin(fi2), 0.0);
				bVector = new CMatrixVector(Sin(fi2), Cos(fi2), 0.0);
				cVector = new CMatrixVector(0.0, 0.0, 1.0);
				CMatrix rotation = new CMatrix(aVector, bVector, cVector);
				CMatrixVector tiltA = new CMatrixVector(Cos(dRot2Angle), 0.0, Sin(dRot2Angle));
				CMatrixVector tiltB = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector tiltC = new CMatrixVector(0.0 - Sin(dRot2Angle), 0.0, Cos(dRot2Angle));
				CMatrix tilt = new CMatrix(tiltA, tiltB, tiltC);
				CMatrixVector tiltBackA = new CMatrixVector(Cos(0.0 - dRot2Angle), 0.0, Sin(0.0 - dRot2Angle));
				CMatrixVector tiltBackB = new CMatrixVector(0.0, 1.0, 0.0);
				CMatrixVector tiltBackC = new CMatrixVector(0.0 - Sin(0.0 - dRot2Angle), 0.0, Cos(0.0 - dRot2Angle));
				CMatrix tiltBack = new CMatrix(tiltBackA, tiltBackB, tiltBackC);
				matrix2 = tilt * rotation * tiltBack;
				break;
			}
			}
		}
		
		/// <summary>
		/// Sets bDiam to true as soon as any axis of the channel has its Diam flag set, returning
		/// at the first match. It becomes false if no axis is flagged or the channel's axis list is
		/// empty.
		/// </summary>
		private void GetAxisDiamIs()
		{
			int globalAxis = 0;
			for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
			{
				globalAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
				if (AlnoTo.Measure.Axes.AxData[globalAxis].Diam)
				{
					bDiam = true;
					return;
				}
			}
			bDiam = false;
		}

		/// <summary>
		/// Header labels get Newfont2, which is the computed font capped at 15 points. Text boxes
		/// and value fields get the uncapped Newfont1.
		/// </summary>
		private void SetControlFont()
		{
			// Width / 36 is an integer division done before scaling. For example, a width of 710
			// gives 19, and 19 × ScaleDPI 1.0 gives 19.
			DefaultFontSize = base.ClientSizeMain.Width / 36 * Config.ScaleDPI;
			Newfont1 = new Font(FontType, DefaultFontSize);
			// Example: width 720 gives size 20, so headers drop to 15 while value fields stay at
			// 20.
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
			// Only when the channel has no view axes do posRGeo and posRWear get a fresh font with
			// fontstyleNr. This also reassigns Newfont1. Otherwise they keep their current font,
			// which labelR then copies either way.
			if (CViewAxisList.GetViewAxisListCount(ChannelIndex) == 0)
			{
				Newfont1 = new Font(FontType, DefaultFontSize, fontstyleNr);
				posRGeo.Font = Newfont1;
				posRWear.Font = posRGeo.Font;
			}
			labelR.Font = posRGeo.Font;
		}
		
		/// <summary>
		/// Does nothing when ClientSizeMain equals WindowsSize. In that case clientSize, heightRQ
		/// and sizeComPict keep their previous values for SetControlLocation.
		/// </summary>
		private void SetControlSize()
		{
			int labelHeight = 0;
			if (base.ClientSizeMain != WindowsSize)
			{
				clientSize = base.ClientSizeMain;
				labelHeight = textBoxNr.Height;
				// Header label height follows the text box height but is capped at 36 pixels.
				if (labelHeight > 36)
				{
					labelHeight = 36;
				}
				LMachpos.Size = new Size((clientSize.Width - 12) / 2, labelHeight);
				LAbspos.Size = LMachpos.Size;
				// The offset area is split into three columns of thirdWidth each.
				int thirdWidth = clientSize.Width / 3;
				LWorkoffset.Size = new Size(thirdWidth - 1, labelHeight);
				// The tool-offset caption takes a quarter of (width − 14), and its text box takes
				// the rest of the column. With width 600: third is 200, caption is 146, box is 54.
				LTooloffset.Size = new Size(3 * (clientSize.Width - 14) / 12, textBoxNr.Height);
				LTooloffsetTb.Size = new Size(thirdWidth - LTooloffset.Width, textBoxNr.Height);
				LRefaxis.Size = new Size(3 * (clientSize.Width - 14) / 12, textBoxNr.Height);
				LRefaxisTb.Size = new Size(thirdWidth - LRefaxis.Width, textBoxNr.Height);
				LWorkoffsetTb.Size = new Size(thirdWidth - 1, textBoxNr.Height);
				RWorkoffsetTb = new Rectangle(LWorkoffsetTb.Left, LWorkoffsetTb.Top, LWorkoffsetTb.Width, textBoxNr.Height);
				LGeom.Size = new Size(thirdWidth - 1, labelHeight);
				// The wear column takes whatever the other two leave, so the three columns fill
				// the width exactly. With width 601: 200, 200 and 201.
				LWear.Size = new Size(clientSize.Width - 2 * thirdWidth, labelHeight);
				comboQValue.Size = LWorkoffsetTb.Size;
				heightRQ = 0;
				// Height for the Q-value row is reserved only when bNeedRQ is set. Otherwise it is
				// 0.
				if (bNeedRQ)
				{
					heightRQ = comboQValue.Height;
				}
				// Width of the common picture steps with the client width: below 315 → 4, below
				// 400 → 8, below 500 → 16, else 32. It is 0 when bEnCommonCalc is off.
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
				// Height left after the header rows is shared between the position row and the
				// offset row in the ratio machWidth : thirdWidth. Example: width 600, scrollSize
				// 20, sizeComPict 32 gives machWidth 274. With freeHeight 400 that yields 231 and
				// 168. Integer division can leave a pixel unused.
				int freeHeight = clientSize.Height - (LMachpos.Height + LWorkoffset.Height + LWorkoffsetTb.Height + heightRQ);
				int machWidth = (clientSize.Width - scrollSize - sizeComPict) / 2;
				int machHeight = freeHeight * machWidth / (machWidth + thirdWidth);
				int offsetHeight = freeHeight * thirdWidth / (machWidth + thirdWidth);
				// PosAbs absorbs the scrollbar and picture widths, so PosMach and PosAbs together
				// span the client width.
				PosAbs.Size = new Size(machWidth + scrollSize + sizeComPict, machHeight);
				PosMach.Size = new Size(machWidth, machHeight);
				PosToffg.Size = new Size(thirdWidth - 1, offsetHeight);
				PosToffw.Size = new Size(thirdWidth - 1, offsetHeight);
				PosWoff.Size = new Size(thirdWidth - 1, offsetHeight);
				ControlRatio = (double)PosMach.Height / (double)PosWoff.Height;
			}
		}
		
		/// <summary>
		/// In multi-channel mode PosMach and PosAbs are given true with the channel index, and
		/// PosWoff always gets false. Each axis text is then set with both its global and local
		/// index.
		/// </summary>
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
			int globalAxis = -1;
			for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
			{
				globalAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
				SetAxisText(globalAxis, i);
			}
		}
		
		/// <summary>
		/// Passes the same value to all five position and offset displays, so an axis shows the
		/// same digit count everywhere.
		/// </summary>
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
			// Vertical slack is divided by 5 for the row gap. topGap is what remains after
			// subtracting six gaps, so it can be negative. For example, slack 52 gives rowGap 10
			// and topGap −8, putting LMachpos at 10 + (−4) = 6.
			int rowGap = (clientSize.Height - LMachpos.Height - LWorkoffset.Height - LWorkoffsetTb.Height - heightRQ - PosMach.Height - PosWoff.Height) / 5;
			int topGap = clientSize.Height - (LMachpos.Height + LWorkoffset.Height + LWorkoffsetTb.Height + heightRQ + PosMach.Height + PosWoff.Height + 6 * rowGap);
			// Centers the mode bitmap vertically within the header height, clamped at 0 when the
			// bitmap is taller than the label.
			int iconMargin = (LAbspos.Height - heightBmp) / 2;
			if (iconMargin < 0)
			{
				iconMargin = 0;
			}
			LMachpos.Location = new Point(0, rowGap + topGap / 2);
			LAbspos.Location = new Point(clientSize.Width - LAbspos.Width, LMachpos.Top);
			// The mode picture sits directly right of LMachpos. Its width is the header height
			// minus both margins.
			pictMode.Bounds = new Rectangle(LMachpos.Left + LMachpos.Width, LAbspos.Top, LAbspos.Height - iconMargin * 2, LAbspos.Height);
			int rowTop = LAbspos.Top + LAbspos.Height + rowGap;
			PosMach.Location = new Point(0, rowTop);
			PosAbs.Location = new Point(PosMach.Width, rowTop);
			rowTop = PosMach.Top + PosMach.Height + rowGap;
			int labelGap = (clientSize.Width - scrollSize - LWorkoffset.Width - LTooloffset.Width - LTooloffsetTb.Width - LRefaxis.Width - LRefaxisTb.Width) / 6;
			// With NewEnReplaceLoc, bStateWork puts the two tool panels first and the work-offset
			// panel last. Otherwise the work-offset panel comes first. Neighbouring panels overlap
			// by one pixel, and the last panel stretches to the form's right edge.
			if (NewEnReplaceLoc)
			{
				int panelWidth = clientSize.Width / 3;
				if (bStateWork)
				{
					panelTootlG.Bounds = new Rectangle(0, rowTop, panelWidth, base.Height - rowTop);
					panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, rowTop, panelWidth, base.Height - rowTop);
					panelNp.Bounds = new Rectangle(panelTootlW.Left + panelTootlW.Width - 1, rowTop, base.Width - panelTootlW.Left - panelTootlW.Width, base.Height - rowTop);
				}
				else
				{
					panelNp.Bounds = new Rectangle(0, rowTop, panelWidth, base.Height - rowTop);
					panelTootlG.Bounds = new Rectangle(panelNp.Width - 1, rowTop, panelWidth, base.Height - rowTop);
					panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, rowTop, base.Width - panelTootlG.Left - panelTootlG.Width, base.Height - rowTop);
				}
			}
			else
			{
				panelNp.Bounds = new Rectangle(0, rowTop, base.Width / 3, base.Height - rowTop);
				panelTootlG.Bounds = new Rectangle(panelNp.Width - 1, rowTop, base.Width / 3, base.Height - rowTop);
				panelTootlW.Bounds = new Rectangle(panelTootlG.Left + panelTootlG.Width - 1, rowTop, base.Width - panelTootlG.Left - panelTootlG.Width, base.Height - rowTop);
			}
			LWorkoffset.Location = new Point(1, 1 + topGap / 2);
			LTooloffset.Location = new Point(1, LWorkoffset.Top);
			LTooloffsetTb.Location = new Point(LTooloffset.Left + LTooloffset.Width, LTooloffset.Top);
			// locToolNr adds panelTootlG's origin to the text box location.
			locToolNr = new Point(LTooloffsetTb.Left + panelTootlG.Left, LTooloffsetTb.Top + panelTootlG.Top);
			LRefaxis.Location = new Point(1, LTooloffsetTb.Top);
			LRefaxisTb.Location = new Point(LRefaxis.Left + LRefaxis.Width, LRefaxis.Top);
			_ = (clientSize.Width - LWorkoffsetTb.Width - LGeom.Width - LWear.Width) / 2;
			LGeom.Location = new Point(1, LTooloffsetTb.Top + LTooloffsetTb.Height + rowGap);
			LWear.Location = new Point(1, LGeom.Top);
			LWorkoffsetTb.Location = new Point(1, LGeom.Top);
			// With NewEnReplaceLoc the work-offset text box and its caption swap rows: the text
			// box moves to the top row and the caption to the geometry row.
			if (NewEnReplaceLoc)
			{
				LWorkoffsetTb.Location = new Point(1, 1 + topGap / 2);
				LWorkoffset.Location = new Point(1, LGeom.Top);
			}
			// locWorkNr adds panelNp's origin in the same way. RWorkoffsetTb is recomputed because
			// the text box may have moved.
			locWorkNr = new Point(LWorkoffsetTb.Left + panelNp.Left, LWorkoffsetTb.Top + panelNp.Top);
			RWorkoffsetTb = new Rectangle(LWorkoffsetTb.Left, LWorkoffsetTb.Top, LWorkoffsetTb.Width, textBoxNr.Height);
			// The offset displays start below the geometry/wear headers plus the reserved Q-value
			// row height. All three share one position.
			rowTop = LWear.Top + LWear.Height + heightRQ + rowGap;
			PosWoff.Location = new Point(1, rowTop);
			PosToffg.Location = new Point(1, rowTop);
			PosToffw.Location = new Point(1, rowTop);
			// The Q-value label goes under whichever control ended up in the upper row. The combo
			// box then takes the same bounds, so the two occupy one spot.
			if (NewEnReplaceLoc)
			{
				labelQValue.Bounds = new Rectangle(LWorkoffset.Left, LWorkoffset.Top + LWorkoffset.Height, LWorkoffsetTb.Width, LWorkoffsetTb.Height);
			}
			else
			{
				labelQValue.Bounds = new Rectangle(LWorkoffsetTb.Left, LWorkoffsetTb.Top + LWorkoffsetTb.Height, LWorkoffsetTb.Width, LWorkoffsetTb.Height);
			}
			comboQValue.Bounds = labelQValue.Bounds;
			// labelR stretches from initleft to the left edge of PosToffg's text box. PosToffw's
			// inner offset is then set to half that width, and posRWear is shifted by the same
			// amount.
			labelR.Bounds = new Rectangle(LGeom.Left + initleft, LGeom.Top + LGeom.Height, PosToffg.TextBoxSize.Left - initleft, labelQValue.Height);
			PosToffw.InitLeft = labelR.Width / 2;
			posRGeo.Bounds = new Rectangle(labelR.Left + labelR.Width, LGeom.Top + LGeom.Height, LGeom.Width - initleft - labelR.Width, labelQValue.Height);
			posRWear.Bounds = new Rectangle(LWear.Left + PosToffw.InitLeft, LWear.Top + LWear.Height, LWear.Width - initleft, labelQValue.Height);
			labelActG.Bounds = LTooloffsetTb.Bounds;
			labelActW.Bounds = LRefaxisTb.Bounds;
		}

		/// <summary>
		/// Sets the label color of each axis in the channel by passing its global and local index.
		/// </summary>
		private void SetPosLabelColor()
		{
			int globalAxis = -1;
			for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
			{
				globalAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
				SetAxisLabelColor(globalAxis, i);
			}
		}
    }
}
