/*
 * Applies a value the operator enters for the current position to a mill or lathe channel, writing
 * either a work offset or a tool offset so the current machine position reads as that value.
 * SetMeasurePoint first rejects tool offset numbers outside the channel's count. It then maps the
 * local axis to a global index and reads the axis position, its diameter flag and the offsets that
 * surround it. formType picks the mill or lathe block, and bMeasNp picks the work-offset path or
 * the tool-offset path inside it. When the chosen work offset has a non-zero rotation, the
 * work-offset paths split the entered value between the measured axis and a paired axis and
 * rewrite both. Each changed value is queued for undo, reported through CMessages.SetMsgFromCSharp
 * and followed by RefreshWorkOffsAndToolComp, and any exception becomes a message plus a message
 * box.
 */
using System;
using TelmeDor;
using MiriRel;

namespace CynoNex
{
	public static partial class COffset
	{

		/// <summary>
		/// valueSet is the entered target value and strValSet its display text. localAx, refAxis
		/// and axLocX/axLocY/axLocZ are local axis numbers that are compared with each other.
		/// axX/axY/axZ are global indices, used to index AxData and AxPosAllData and compared with
		/// the global index of localAx. The method returns nothing, and every early return shows a
		/// message box or silently leaves all tables as they were.
		/// </summary>
		public static void SetMeasurePoint(VELRETORFormPanel sendForm, NCTSoftKeyForm softkeyForm, bool bMeasNp, int chInd, int localAx, int tooloffsNr, int tooloffsWear, int workoffsNr, double valueSet, string strValSet, int refAxis, int axLocX, int axLocY, int axLocZ, int axX, int axY, int axZ, AlnoTo.Parameters.Params.FormTypeEnum formType)
		{

			// The same status value goes to every message sent below, including the exception
			// report in the catch block.
			int idMachStatus = 6;

			try
			{

				// Проверка максимального значения коррекции на инструмент
				if (tooloffsNr >= COffsetInterface.ToolOffsetOfChannels[chInd])
				{
					// This runs before anything is read or written, so a rejected number leaves
					// every offset table untouched.
					VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [0 - " + COffsetInterface.ToolOffsetOfChannels[chInd] + "]");
					return;
				}

				// The wear number is checked against the same per-channel count; only the lathe
				// branch uses it as an entry separate from tooloffsNr.
				if (tooloffsWear >= COffsetInterface.ToolOffsetOfChannels[chInd])
				{
					VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [0 - " + COffsetInterface.ToolOffsetOfChannels[chInd] + "]");
					return;
				}

				// A result of -1 means the local axis has no global index. Every later axis lookup
				// is guarded by localX > -1 or by an early return on -1.
				int localX = AlnoTo.Channel.Positions.CalGlobalAxisIndex(localAx, chInd);
				// A negative result makes the tool-offset paths return and makes the work-offset
				// paths leave out the tool terms.
				int toolOffsNrCsharp = CalGlobalToolOffsetNumber(chInd, tooloffsNr, formType); // nr of toolcomp in C# pgm
				double diam = 1;
				double offsetActive = 0;

				// For a diameter axis, differences of position and entered value are halved before
				// being stored. For example, a machine position of 100 and an entered diameter of
				// 40 give (100 - 40) / 2 = 30 before the other offsets are subtracted.
				if (localX > -1 && AlnoTo.Measure.Axes.AxData[localX].Diam)
				{
					diam = 2;
				}

				string msgOpen = "";
				// Any exception while reading the axis status is swallowed so the measurement
				// still goes ahead, just without the loop-open tag in the message.
				try
				{
					if (localX > -1 && AlnoTo.Measure.Axes.AxData[localX].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
					{
						msgOpen = "(LOOP OPEN)";
					}
				}
				catch
				{
				}

				string msgGr = "", msgLen = "";
				if (localX > -1)
				{
					// Row -1 of the work offset table is subtracted from every stored result
					// below. The value written into row workoffsNr is therefore what remains after
					// that row is taken into account.
					offsetActive = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, localX], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
				}
				// resultZero starts as the entered value and is replaced by the rotated component
				// only when a rotation pair is found below.
				double resultZero = valueSet, zeroX = 0;
				if (localX > -1)
				{
					zeroX = AlnoTo.Channel.Positions.AxPosAllData[localX].Machine_ActPos;
				}

				double offsetX = 0;
				// The test > -2 also admits row -1. offsetX is already scaled by diam and is used
				// only by the tool-offset paths.
				if (workoffsNr > -2 && localX != -1)
				{
					offsetX = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[workoffsNr, localX] * diam, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
				}


				// Mill block: bMeasNp true writes the work offset of the measured axis; otherwise
				// the tool length geometry of the tool on the reference axis is written.
				if (formType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
				{
					if (bMeasNp)
					{
						// An access flag blocks the work offset write with a message; a negative
						// work offset number or a missing axis returns without any message.
						if (workoffsNr < 0) return;
						if (localX == -1) return;
						if (AlnoTo.Common.State.NCAccessProtect[2]) { TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcWOFFS); return; }


						double toolLen = 0;
						string strRootName = "";

						// The tool length is subtracted only on the reference axis with a valid
						// tool, so the stored work offset there excludes the active tool length.
						if (localAx == refAxis && toolOffsNrCsharp > -1)
						{
							strRootName = "(N" + (tooloffsNr + 1) + ") ";

							// NewSaveToFram picks the indexing for every tool table access in this
							// method: [chInd, tooloffsNr] when set, otherwise [-1,
							// toolOffsNrCsharp].
							if (TelmeDor.Config.NewSaveToFram)
							{
								toolLen = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[chInd, tooloffsNr]
									+ COffsetInterface.ToolOffsetMill.LWear[chInd, tooloffsNr], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
							}
							else
							{
								toolLen = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrCsharp]
									+ COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrCsharp], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
							}
						}

						// Label rule: numbers 0 to 5 become G54 to G59 (5 gives "G59"). Numbers
						// above NumberOfSubWorkOffset + 5 become G54.2 P.., and the rest become
						// G54.1 P.. counted from 1. With NumberOfSubWorkOffset = 48, 6 gives
						// "G54.1 P01" and 54 gives "G54.2 P01".
						if (workoffsNr < 6)
						{
							if (workoffsNr < 0)
								msgGr += COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
							else
								msgGr += "G" + (workoffsNr + 54).ToString().PadLeft(2, '0') + " ";
						}
						else if (workoffsNr > AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)
						{
							msgGr += "G54.2 P" + (workoffsNr - AlnoTo.Direct.Config.NumberOfSubWorkOffset - 5).ToString().PadLeft(2, '0') + " ";
						}
						else
						{
							msgGr += "G54.1 P" + (workoffsNr - 5).ToString().PadLeft(2, '0') + " ";
						}


						WoffUndoVal undoVal = new WoffUndoVal();
						double newOffsetWear2 = 0;
						bool firstNewAxis = false;
						// поворот
						double rotate = 0;
						int axRot1 = -1, axRot2 = -1;

						// The loop reads rotation slots 0, 1 and 2 (numRot - 17) and stops at the
						// first non-zero one. If all are zero, numRot ends at 20 with rotate 0, so
						// none of the pairings below match.
						int numRot = 17;
						for (numRot = 17; numRot < 20; numRot++) // цикл на все 3 поворота, если встречается ненулевой - выходим
						{
							if (workoffsNr > -1)
								rotate = COffsetInterface.WorkOffset.Rotate[chInd, workoffsNr, numRot - 17];
							if (rotate != 0) break;
						}

						// axis for correction axis
						int newCorrAxis = GetCorrectionAxis(localX);
						if (newCorrAxis > -1)
						{
							if (newCorrAxis == 1)
							{
								if (numRot == 17)
								{ axRot1 = axLocX; axRot2 = axX; }
								if (numRot == 19)
								{ axRot1 = axLocZ; axRot2 = axZ; firstNewAxis = true; }
							}
							else if (newCorrAxis == 2)
							{
								if (numRot == 18)
								{ axRot1 = axLocX; axRot2 = axX; firstNewAxis = true; }
								if (numRot == 19)
								{ axRot1 = axLocY; axRot2 = axY; }
							}
							else if (newCorrAxis == 0)
							{
								if (numRot == 17)
								{ axRot1 = axLocY; axRot2 = axY; firstNewAxis = true; }
								if (numRot == 18)
								{ axRot1 = axLocZ; axRot2 = axZ; }
							}
						}

						// A pairing found with a zero angle is dropped. Otherwise the angle is
						// appended to the display text, for example " /30/" plus the degree sign.
						if (axRot1 > -1)
						{
							if (rotate == 0)
							{
								axRot1 = -1;
							}
							else
							{
								strValSet += " /" + rotate.ToString().Replace(",", ".") + "°/";
							}
						}
						if (axRot1 > -1 && axRot2 > -1)
						{
							// The second axis gets its own diameter factor, its own loop-open tag
							// and its own row -1 value (valeSet2), independent of the measured
							// axis.
							double diam2 = 1;
							double valeSet2 = 0;
							if (AlnoTo.Measure.Axes.AxData[axRot2].Diam)
							{
								diam2 = 2;
							}
							string msgOpen2 = "";
							try
							{
								if (AlnoTo.Measure.Axes.AxData[axRot2].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
								{
									msgOpen2 = "(LOOP OPEN)";
								}
							}
							catch
							{
							}
							valeSet2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, axRot2], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
							double offsValue2 = 0;
							// When the paired local axis is the reference axis, the tool length of
							// the selected tool is added. The second axis position is then taken
							// net of the tool as well as the work offset.
							if (axRot1 == refAxis)
							{
								if (workoffsNr > -1)
									offsValue2 = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
								if (toolOffsNrCsharp > -1)
								{
									if (TelmeDor.Config.NewSaveToFram)
									{
										offsValue2 += COffsetInterface.ToolOffsetMill.LGeom[chInd, tooloffsNr] + COffsetInterface.ToolOffsetMill.LWear[chInd, tooloffsNr];
									}
									else
									{
										offsValue2 += COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrCsharp] + COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrCsharp];
									}
								}
							}
							else
							{
								// берется еще не измененное значение
								if (workoffsNr > -1)
									offsValue2 = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
							}
							// offsValue2 is the total offset now acting on the second axis (work
							// row, tool length where applied, row -1), doubled for a diameter
							// axis. Subtracting it from the machine position below gives the
							// axis's current reading.
							offsValue2 += COffsetInterface.WorkOffset.Offset[-1, axRot2];
							if (AlnoTo.Measure.Axes.AxData[axRot2].Diam)
							{
								offsValue2 *= 2;
							}

							double resultZero2 = AlnoTo.Channel.Positions.AxPosAllData[axRot2].Machine_ActPos;
							double offsetActivePos = resultZero2 - AlnoTo.Channel.Positions.InchDetCalculatorIn(offsValue2, chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
							double circVal = AlnoTo.Measure.Axes.AxData[axRot2].CircVal;
							// On an axis with a positive circular value the reading is wrapped
							// into [0, circVal). For example, -30 with circVal 360 stays -30 after
							// % and becomes 330.
							if (circVal > 0)
							{
								offsetActivePos %= circVal;
								if (offsetActivePos < 0)
									offsetActivePos += circVal;
							}

							newOffsetWear2 = offsetActivePos;

							// Both components are brought to radius values first, so the rotation
							// works on consistent units and the results are scaled back
							// afterwards.
							valueSet /= diam;
							newOffsetWear2 /= diam2;
							if (firstNewAxis)
							{
								// rotate is taken as degrees and scaled by PIvalue / 180 for
								// Math.Cos and Math.Sin. The two branches rotate (valueSet,
								// newOffsetWear2) in opposite senses. For 90 degrees with valueSet
								// 10 and newOffsetWear2 0 in the else branch, resultZero becomes 0
								// and newOffsetWear2 becomes -10.
								resultZero = valueSet * Math.Cos(rotate / 180.0 * PIvalue) - newOffsetWear2 * Math.Sin(rotate / 180.0 * PIvalue);
								newOffsetWear2 = newOffsetWear2 * Math.Cos(rotate / 180.0 * PIvalue) + valueSet * Math.Sin(rotate / 180.0 * PIvalue);
							}
							else
							{
								resultZero = valueSet * Math.Cos(rotate / 180.0 * PIvalue) + newOffsetWear2 * Math.Sin(rotate / 180.0 * PIvalue);
								newOffsetWear2 = newOffsetWear2 * Math.Cos(rotate / 180.0 * PIvalue) - valueSet * Math.Sin(rotate / 180.0 * PIvalue);
							}
							resultZero *= diam;
							newOffsetWear2 *= diam2;


							// The tool length is subtracted from the second axis's new offset only
							// when that axis is the reference axis and a tool is selected, which
							// matches how offsValue2 included it above.
							double newToolOfsCorrected2 = 0;
							if (axRot1 == refAxis && toolOffsNrCsharp > -1)
							{
								if (TelmeDor.Config.NewSaveToFram)
								{
									newToolOfsCorrected2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[chInd, tooloffsNr]
										+ COffsetInterface.ToolOffsetMill.LWear[chInd, tooloffsNr], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
								}
								else
								{
									newToolOfsCorrected2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrCsharp]
																		   + COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrCsharp], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
								}
							}

							undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
							// The new second-axis offset is machine position minus the rotated
							// component, in radius, minus row -1 and the tool length. The result
							// goes through InchDetCalculatorOut before storing.
							COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2] = AlnoTo.Channel.Positions.InchDetCalculatorOut((resultZero2 - newOffsetWear2) / diam2 - valeSet2 - newToolOfsCorrected2, chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
							undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
							undoVal.ChannelIndex = chInd;
							undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
							undoVal.OffsetNumber = workoffsNr;
							undoVal.LocalAxisNumber = axRot1;
							undoVal.Type = UndoType.Woffoffset;
							// Only a changed value is queued for undo; rewriting an identical
							// offset leaves the undo list alone.
							if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
							{
								WoffToUndoList(undoVal);
							}

							// msgGr already holds the G-code label here, so the second-axis report
							// carries the same prefix as the main one.
							msgLen = msgGr + strRootName + AlnoTo.Parameters.Params.Axis[axRot2].DispName1 + msgOpen2 + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + rotate.ToString().Replace(",", ".") + "°)";


						}

						undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, localX];
						// Main work offset: (machine position - entered or rotated value) / diam -
						// row -1 - tool length. For example, 100, 40, diam 2, row -1 of 5 and no
						// tool give 30 - 5 = 25.
						COffsetInterface.WorkOffset.Offset[workoffsNr, localX] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
						(zeroX - resultZero) / diam - offsetActive - toolLen, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);

						undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, localX];
						undoVal.ChannelIndex = chInd;
						undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
						undoVal.OffsetNumber = workoffsNr;
						undoVal.LocalAxisNumber = localAx;
						undoVal.Type = UndoType.Woffoffset;
						if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
						{
							WoffToUndoList(undoVal);
						}



						msgGr += strRootName + AlnoTo.Parameters.Params.Axis[localX].DispName1 + msgOpen + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";

						// The measured axis is reported first and the rotated second axis second,
						// only if one was written.
						CMessages.SetMsgFromCSharp(0, 9, 128, idMachStatus, chInd + 1, 0, 0, msgGr);

						if (msgLen.Length > 0)
							CMessages.SetMsgFromCSharp(0, 9, 128, idMachStatus, chInd + 1, 0, 0, msgLen);

						AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(chInd, true, false);

					}
					else
					{
						// Tool length is measured only on the reference axis; any other axis shows
						// a message and changes nothing.
						if (localAx != refAxis)
						{
							VELRETORMessageBox.Show(sendForm, COffset_Language.miwoffmix3_2.Replace("!", "") + "!\r\n" + COffset_Language.Norefaxisthisaxis);
							return;
						}

						if (toolOffsNrCsharp < 0) return;
						if (tooloffsNr >= COffsetInterface.ToolOffsetOfChannels[chInd]) return;

						if (AlnoTo.Common.State.NCAccessProtect[3]) { TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcCOMPG); return; }

						double actPosValOfAxis = zeroX;

						long param1402 = 0;
						TypeCode typeCode1402 = TypeCode.Empty;
						double dlMultiF = 1;
						// The channel's machine parameter 1402 is read. When the read returns a
						// non-negative status and the value has bit 2 set, both tool length terms
						// below are negated.
						if (0 <= AlnoTo.Direct.Parameters.Params.GetInt64(1402, (uint)chInd, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref param1402, ref typeCode1402))
						{
							if ((param1402 & 2) != 0) dlMultiF = -1;
						}


						// измерение в фрезе инструментальной длины по "базовой оси"
						WoffUndoVal undoVal;
						undoVal = new WoffUndoVal();
						// The access flag for wear only skips resetting the wear; it does not
						// return, so the geometry below is still written.
						if (AlnoTo.Common.State.NCAccessProtect[4]) { TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcCOMPW); }
						else
						{

							if (TelmeDor.Config.NewSaveToFram)
							{
								undoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[chInd, tooloffsNr];
							}
							else
							{
								undoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrCsharp];
							}

							// The length wear is cleared before the new geometry is stored, so
							// after the measurement the full measured length sits in the geometry
							// entry.
							if (TelmeDor.Config.NewSaveToFram)
							{
								COffsetInterface.ToolOffsetMill.LWear[chInd, tooloffsNr] = 0;
							}
							else
							{
								COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrCsharp] = 0;
							}

							if (TelmeDor.Config.NewSaveToFram)
							{
								undoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[chInd, tooloffsNr];
							}
							else
							{
								undoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[-1, toolOffsNrCsharp];
							}

							undoVal.ChannelIndex = chInd;
							undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillMeas;
							undoVal.OffsetNumber = tooloffsNr;
							undoVal.LocalAxisNumber = localAx;
							undoVal.Type = UndoType.MillLWear;
							if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
							{
								WoffToUndoList(undoVal);
							}

							msgGr = "N" + (tooloffsNr + 1).ToString().PadLeft(3, '0') + " L" + COffset_Language.wear + " =" +
								undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
								undoVal.NewOffsetValue.ToString().Replace(",", ".");
							CMessages.SetMsgFromCSharp(0, 9, 129, idMachStatus, chInd + 1, 0, 0, msgGr);
						}

						undoVal = new WoffUndoVal();
						if (TelmeDor.Config.NewSaveToFram)
						{
							undoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[chInd, tooloffsNr];
						}
						else
						{
							undoVal.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrCsharp];
						}

						// Geometry = (machine position - work offset - entered value) * dlMultiF /
						// diam - row -1 * dlMultiF. For example, 200, 50, 10 with dlMultiF 1, diam
						// 1 and row -1 of 0 give 140, and with bit 2 set they give -140.
						if (TelmeDor.Config.NewSaveToFram)
						{
							COffsetInterface.ToolOffsetMill.LGeom[chInd, tooloffsNr] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
							(actPosValOfAxis - offsetX - valueSet) * dlMultiF / diam - offsetActive * dlMultiF, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
						}
						else
						{
							COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrCsharp] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
							(actPosValOfAxis - offsetX - valueSet) * dlMultiF / diam - offsetActive * dlMultiF, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
						}

						if (TelmeDor.Config.NewSaveToFram)
						{
							undoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[chInd, tooloffsNr];
						}
						else
						{
							undoVal.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[-1, toolOffsNrCsharp];
						}

						undoVal.ChannelIndex = chInd;
						undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillMeas;
						undoVal.OffsetNumber = tooloffsNr;
						undoVal.LocalAxisNumber = localAx;
						undoVal.Type = UndoType.MillLGeom;
						if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
						{
							WoffToUndoList(undoVal);
						}

						// The report reads like "N004 (G54-" plus the axis display name and ")",
						// padding the tool number to three digits.
						msgGr = "N" + (tooloffsNr + 1).ToString().PadLeft(3, '0');
						if (workoffsNr < 6)
						{
							if (workoffsNr < 0)
								msgGr += " (G53-";
							else
								msgGr += " (G" + (workoffsNr + 54).ToString().PadLeft(2, '0') + "-";
						}
						else if (workoffsNr > AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)
						{
							msgGr += " (G54.2 P" + (workoffsNr - AlnoTo.Direct.Config.NumberOfSubWorkOffset - 5).ToString().PadLeft(2, '0') + "-";
						}
						else
						{
							msgGr += " (G54.1 P" + (workoffsNr - 5).ToString().PadLeft(2, '0') + "-";
						}
						if (localX > -1)
						{
							msgGr = msgGr + AlnoTo.Parameters.Params.Axis[localX].DispName1 + msgOpen + ")";
						}
						else
						{
							// Without a global axis index the axis part is written as "Q-1".
							msgGr += "Q-1)";
						}


						msgGr = msgGr + " L" + COffset_Language.geometry + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";

						CMessages.SetMsgFromCSharp(0, 9, 129, idMachStatus, chInd + 1, 0, 0, msgGr);

						AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(chInd, false, true);
					}
				}

				// Lathe block: the same two paths, but the offsets come from the turning tables
				// per correction axis, adjusted by a second correction term and a sign.
				if (formType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
				{


					int localCorrectionAxis = GetCorrectionAxis(localX);
					// Only correction axes 0 to 2 are used; any higher result is treated as no
					// correction axis.
					if (localCorrectionAxis > 2) localCorrectionAxis = -1;
					int sign = 1;
					// GetSecondCorrection returns an extra offset term and may change sign through
					// ref. Both are applied together as (… + offsetCrn) * sign in the work offset
					// formulas.
					double offsetCrn = GetSecondCorrection(chInd, localCorrectionAxis, toolOffsNrCsharp, tooloffsNr, ref sign);

					if (localX > -1)
					{
						offsetCrn = AlnoTo.Channel.Positions.InchDetCalculatorIn(offsetCrn, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
					}

					// Work offset paths skip the wear term when globSave is -1; the tool path
					// instead gates its wear reset on tooloffsWear.
					int globSave = CalGlobalToolOffsetNumber(chInd, tooloffsWear, formType); // nr of toolcomp in C# pgm

					if (bMeasNp)
					{
						if (workoffsNr < 0) return;
						if (localX == -1) return;
						// A negative work offset number or a missing axis returns silently; the
						// access flag returns with a message.
						if (AlnoTo.Common.State.NCAccessProtect[2]) { TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcWOFFS); return; }


						WoffUndoVal undoVal;
						undoVal = new WoffUndoVal();
						undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, localX];

						double offsetGeom = 0;
						double offsetWear = 0;
						string strRootName = "";

						// Geometry and wear are read only for a valid correction axis; otherwise
						// both stay 0 and only offsetCrn is subtracted.
						if (localCorrectionAxis != -1)
						{
							if (toolOffsNrCsharp > -1)
							{
								strRootName = "(N" + (tooloffsNr + 1) + ") ";
								if (TelmeDor.Config.NewSaveToFram)
								{
									offsetGeom = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[chInd, tooloffsNr, localCorrectionAxis, true], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
								}
								else
								{
									offsetGeom = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrCsharp, localCorrectionAxis, true], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
								}
							}
							if (globSave != -1)
							{
								// The wear number is added to the label only when it differs from
								// the geometry number. Tool 3 with wear 3 gives "(N4) ", and with
								// wear 7 gives "(N4) (Nw8) ".
								if (strRootName != ("(N" + (tooloffsWear + 1) + ") "))
									strRootName += "(Nw" + (tooloffsWear + 1) + ") ";
								if (TelmeDor.Config.NewSaveToFram)
								{
									offsetWear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[chInd, tooloffsWear, localCorrectionAxis, true], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
								}
								else
								{
									offsetWear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[-1, globSave, localCorrectionAxis, true], chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
								}
							}
						}


						double newOffsetWear2 = 0;
						double rotate = 0;
						int axRot1 = -1, axRot2 = -1;
						int numRot = 17;
						for (numRot = 17; numRot < 20; numRot++)
						{
							if (workoffsNr > -1)
								rotate = COffsetInterface.WorkOffset.Rotate[chInd, workoffsNr, numRot - 17];
							if (rotate != 0) break;
						}

						bool newAxisFirst = false;
						// Pairing here depends on which local axis was measured: slot 0 pairs X
						// with Y, slot 1 pairs Z with X, slot 2 pairs Y with Z. newAxisFirst
						// chooses the rotation sign as in the mill block.
						if (numRot == 17)
						{
							newAxisFirst = (localX == axX);
							if (localAx == axLocX) { axRot1 = axLocY; axRot2 = axY; }
							if (localAx == axLocY) { axRot1 = axLocX; axRot2 = axX; }
						}
						else if (numRot == 18)
						{
							newAxisFirst = (localX == axZ);
							if (localAx == axLocZ) { axRot1 = axLocX; axRot2 = axX; }
							if (localAx == axLocX) { axRot1 = axLocZ; axRot2 = axZ; }
						}
						else
						{
							newAxisFirst = (localX == axY);
							if (localAx == axLocY) { axRot1 = axLocZ; axRot2 = axZ; }
							if (localAx == axLocZ) { axRot1 = axLocY; axRot2 = axY; }
						}

						if (axRot1 > -1)
						{
							if (rotate == 0)
							{
								axRot1 = -1;
							}
							else
							{
								strValSet += " /" + rotate.ToString().Replace(",", ".") + "°/";
							}
						}

						if (axRot1 > -1 && axRot2 > -1)
						{
							double diam2 = 1;
							double resultZero2 = 0;
							if (AlnoTo.Measure.Axes.AxData[axRot2].Diam)
							{
								diam2 = 2;
							}
							string msgOpen2 = "";
							try
							{
								if (AlnoTo.Measure.Axes.AxData[axRot2].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
								{
									msgOpen2 = "(LOOP OPEN)";
								}
							}
							catch
							{
							}
							// In this block resultZero2 holds row -1 of the second axis, and
							// resultZero2Z holds its machine position.
							resultZero2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, axRot2], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);

							// The second axis gets its own correction axis, second correction and
							// sign, computed the same way as for the measured axis.
							int localCorrectionAxis2 = GetCorrectionAxis(axRot2);
							if (localCorrectionAxis2 > 2) localCorrectionAxis2 = -1;
							int sign2 = 1;
							double offsetCrn2 = GetSecondCorrection(chInd, localCorrectionAxis2, toolOffsNrCsharp, tooloffsNr, ref sign2);

							if (axRot2 > -1)
							{
								offsetCrn2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(offsetCrn2, chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
							}

							double offsetGeom2 = 0;
							double offsetWear2 = 0;
							if (localCorrectionAxis2 != -1)
							{
								if (toolOffsNrCsharp > -1)
								{
									if (TelmeDor.Config.NewSaveToFram)
									{
										offsetGeom2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[chInd, tooloffsNr, localCorrectionAxis2, true], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
									}
									else
									{
										offsetGeom2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrCsharp, localCorrectionAxis2, true], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
									}
								}
								if (globSave != -1)
								{
									if (TelmeDor.Config.NewSaveToFram)
									{
										offsetWear2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[chInd, tooloffsWear, localCorrectionAxis2, true], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
									}
									else
									{
										offsetWear2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[-1, globSave, localCorrectionAxis2, true], chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
									}
								}
							}

							double offsValue2 = 0;
							if (workoffsNr > -2 && axRot2 != -1)
							{
								offsValue2 = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
							}
							// The total offset acting on the second axis is its work row plus row
							// -1 plus its signed tool terms, doubled for a diameter axis before
							// being compared with the machine position.
							offsValue2 += resultZero2 + ((offsetGeom2 + offsetWear2 + offsetCrn2) * sign2);
							if (AlnoTo.Measure.Axes.AxData[axRot2].Diam)
							{
								offsValue2 *= 2;
							}

							double resultZero2Z = AlnoTo.Channel.Positions.AxPosAllData[axRot2].Machine_ActPos;
							double offsetActivePos = resultZero2Z - AlnoTo.Channel.Positions.InchDetCalculatorIn(offsValue2, chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
							double circVal = AlnoTo.Measure.Axes.AxData[axRot2].CircVal;
							if (circVal > 0)
							{
								offsetActivePos %= circVal;
								if (offsetActivePos < 0)
									offsetActivePos += circVal;
							}

							newOffsetWear2 = offsetActivePos;

							// вращение
							valueSet /= diam;
							newOffsetWear2 /= diam2;
							if (newAxisFirst)
							{
								resultZero = valueSet * Math.Cos(rotate / 180.0 * PIvalue) - newOffsetWear2 * Math.Sin(rotate / 180.0 * PIvalue);
								newOffsetWear2 = newOffsetWear2 * Math.Cos(rotate / 180.0 * PIvalue) + valueSet * Math.Sin(rotate / 180.0 * PIvalue);
							}
							else
							{
								resultZero = valueSet * Math.Cos(rotate / 180.0 * PIvalue) + newOffsetWear2 * Math.Sin(rotate / 180.0 * PIvalue);
								newOffsetWear2 = newOffsetWear2 * Math.Cos(rotate / 180.0 * PIvalue) - valueSet * Math.Sin(rotate / 180.0 * PIvalue);
							}
							resultZero *= diam;
							newOffsetWear2 *= diam2;


							undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
							// New second-axis offset = (machine position - rotated component) /
							// diam2 - row -1 - signed tool terms. This mirrors the main formula
							// below.
							COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2] = AlnoTo.Channel.Positions.InchDetCalculatorOut((resultZero2Z - newOffsetWear2) / diam2 - resultZero2 -
								(offsetGeom2 + offsetWear2 + offsetCrn2) * sign2, chInd, !AlnoTo.Measure.Axes.AxData[axRot2].Rotary);
							undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, axRot2];
							undoVal.ChannelIndex = chInd;
							undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
							undoVal.OffsetNumber = workoffsNr;
							undoVal.LocalAxisNumber = axRot1;
							undoVal.Type = UndoType.Woffoffset;
							if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
							{
								WoffToUndoList(undoVal);
							}

							// msgGr is still empty at this point in the lathe block; the G-code
							// label is prepended to msgLen once it is built below.
							msgLen = msgGr + strRootName + AlnoTo.Parameters.Params.Axis[axRot2].DispName1 + msgOpen2 + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + rotate.ToString().Replace(",", ".") + "°)";
						}

						undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, localX];
						// Main work offset: (machine position - value) / diam - row -1 - (geometry
						// + wear + second correction) * sign. The stored offset therefore excludes
						// the tool currently applied on that axis.
						COffsetInterface.WorkOffset.Offset[workoffsNr, localX] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
						(zeroX - resultZero) / diam - offsetActive - (offsetGeom + offsetWear + offsetCrn) * sign, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
						undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsNr, localX];
						undoVal.ChannelIndex = chInd;
						undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
						undoVal.OffsetNumber = workoffsNr;
						undoVal.LocalAxisNumber = localAx;
						undoVal.Type = UndoType.Woffoffset;
						if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
						{
							WoffToUndoList(undoVal);
						}



						if (workoffsNr < 6)
						{
							if (workoffsNr < 0)
								msgGr += COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
							else
								msgGr += "G" + (workoffsNr + 54).ToString().PadLeft(2, '0') + " ";
						}
						else if (workoffsNr > AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)
						{
							msgGr += "G54.2 P" + (workoffsNr - AlnoTo.Direct.Config.NumberOfSubWorkOffset - 5).ToString().PadLeft(2, '0') + " ";
						}
						else
						{
							msgGr += "G54.1 P" + (workoffsNr - 5).ToString().PadLeft(2, '0') + " ";
						}

						if (msgLen.Length > 0)
							msgLen = msgGr + msgLen;
						msgGr += strRootName + AlnoTo.Parameters.Params.Axis[localX].DispName1 + msgOpen + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + ")";

						CMessages.SetMsgFromCSharp(0, 9, 128, idMachStatus, chInd + 1, 0, 0, msgGr);

						if (msgLen.Length > 0)
						{
							CMessages.SetMsgFromCSharp(0, 9, 128, idMachStatus, chInd + 1, 0, 0, msgLen);
						}

						AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(chInd, true, false);
					}
					else
					{
						// The tool path needs a valid tool number and a correction axis; otherwise
						// it returns without a message.
						if (toolOffsNrCsharp < 0) return;
						if (localCorrectionAxis < 0) return;

						if (AlnoTo.Common.State.NCAccessProtect[3]) { TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcCOMPG); return; }

						WoffUndoVal undoVal;
						undoVal = new WoffUndoVal();
						if (TelmeDor.Config.NewSaveToFram)
						{
							undoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[chInd, tooloffsNr, localCorrectionAxis, true];
						}
						else
						{
							undoVal.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrCsharp, localCorrectionAxis, true];
						}


						// Geometry = ((machine position - work offset - value) / diam - row -1 -
						// offsetCrn * sign) * sign. With sign -1, positions 120, 20, 50, diam 1
						// and zero offsets give (50) * -1 = -50.
						if (TelmeDor.Config.NewSaveToFram)
						{
							COffsetInterface.ToolOffsetTurn.Geom[chInd, tooloffsNr, localCorrectionAxis, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
							((zeroX - offsetX - valueSet) / diam - offsetActive - offsetCrn * sign) * sign, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
						}
						else
						{
							COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrCsharp, localCorrectionAxis, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
						   ((zeroX - offsetX - valueSet) / diam - offsetActive - offsetCrn * sign) * sign, chInd, !AlnoTo.Measure.Axes.AxData[localX].Rotary);
						}

						if (TelmeDor.Config.NewSaveToFram)
						{
							undoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[chInd, tooloffsNr, localCorrectionAxis, true];
						}
						else
						{
							undoVal.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, toolOffsNrCsharp, localCorrectionAxis, true];
						}

						undoVal.ChannelIndex = chInd;
						undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIMeas;
						undoVal.OffsetNumber = tooloffsNr;
						undoVal.LocalAxisNumber = localCorrectionAxis;
						undoVal.Type = UndoType.TurnIGeom;
						if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
						{
							WoffToUndoList(undoVal);
						}

						char soz4302 = '0';
						string suppWear = "";
						// The wear reset needs a wear number. A set access flag shows a message
						// and keeps the old wear, but the geometry above has already been written.
						if (tooloffsWear > -1 && soz4302 == '0')
						{
							if (AlnoTo.Common.State.NCAccessProtect[4]) { TelmeDor.VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAccessPlc + "\r\n" + TelmeDor.CommonText.TextAccessPlcCOMPW); }
							else
							{


								WoffUndoVal undoVal2;
								undoVal2 = new WoffUndoVal();
								if (TelmeDor.Config.NewSaveToFram)
								{
									undoVal2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[chInd, tooloffsWear, localCorrectionAxis, true];
								}
								else
								{
									undoVal2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, globSave, localCorrectionAxis, true];
								}


								// The wear is cleared after the geometry is stored, so the
								// measured value ends up entirely in the geometry entry.
								if (TelmeDor.Config.NewSaveToFram)
								{
									COffsetInterface.ToolOffsetTurn.Wear[chInd, tooloffsWear, localCorrectionAxis, true] = 0;
								}
								else
								{
									COffsetInterface.ToolOffsetTurn.Wear[-1, globSave, localCorrectionAxis, true] = 0;
								}


								if (TelmeDor.Config.NewSaveToFram)
								{
									undoVal2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[chInd, tooloffsWear, localCorrectionAxis, true];
								}
								else
								{
									undoVal2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, globSave, localCorrectionAxis, true];
								}

								undoVal2.ChannelIndex = chInd;
								undoVal2.Comment = COffset_Language.Undo_ToffTurnIMeas;
								undoVal2.OffsetNumber = tooloffsWear;
								undoVal2.LocalAxisNumber = localCorrectionAxis;
								undoVal2.Type = UndoType.TurnIWear;
								if (undoVal2.OldOffsetValue != undoVal2.NewOffsetValue)
								{
									WoffToUndoList(undoVal2);
								}

								// The wear number is padded to three digits, so wear 4 is shown as
								// "N005".
								msgGr = "N" + (tooloffsWear + 1).ToString().PadLeft(3, '0') + " " + AlnoTo.Parameters.Params.Axis[localX].DispName1 + COffset_Language.wear + " =" +
									undoVal2.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
									undoVal2.NewOffsetValue.ToString().Replace(",", ".");
								CMessages.SetMsgFromCSharp(0, 9, 130, idMachStatus, chInd + 1, 0, 0, msgGr);
							}
						}
						// Label format here is "N004(G54)" without a space, or " (G53)" for a
						// negative work offset number.
						msgGr = "N" + (tooloffsNr + 1).ToString().PadLeft(3, '0');
						if (workoffsNr < 6)
						{
							if (workoffsNr < 0)
								msgGr += " (G53)";
							else
								msgGr += "(G" + (workoffsNr + 54).ToString().PadLeft(2, '0') + ")";
						}
						else if (workoffsNr > AlnoTo.Direct.Config.NumberOfSubWorkOffset + 5)
						{
							msgGr += "(G54.2 P" + (workoffsNr - AlnoTo.Direct.Config.NumberOfSubWorkOffset - 5).ToString().PadLeft(2, '0') + ")";


						}
						else
						{
							msgGr += "(G54.1 P" + (workoffsNr - 5).ToString().PadLeft(2, '0') + ")";
						}

						msgGr = msgGr + " " + AlnoTo.Parameters.Params.Axis[localX].DispName1 + msgOpen + COffset_Language.geometry + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + suppWear + " (" + strValSet + ")";

						CMessages.SetMsgFromCSharp(0, 9, 130, idMachStatus, chInd + 1, 0, 0, msgGr);

						// Tool paths refresh with (false, true) and work-offset paths with (true,
						// false) after their writes.
						AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(chInd, false, true);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception in either block is reported here. Writes made before it are not
				// reverted in this method.
				var exMsg = TelmeDor.Config.GetMemoryException(ex);
				CMessages.SetMsgFromCSharp(0, 9, 902, idMachStatus, chInd + 1, 0, 0, "Offs:" + exMsg);
				VELRETORMessageBox.Show(sendForm, COffset_Language.Invalid_Value + "\r\n" + exMsg);
			}

		}






	}
}
