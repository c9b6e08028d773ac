using System;
using System.Windows.Forms;
using SD = System.Drawing;
using CalraDor;
using TelmeDor;
using AlnoTo;

namespace CynoNex {

	public partial class FEditToolType  : TouchRealForm {
		/// <summary>
		/// Paint handler for the tool picture. It draws only on e.Graphics, on top of the image the
		/// PictureBox has already painted. Because it keeps no positions between calls, every label
		/// is placed again from the current control states on each repaint.
		/// </summary>
		private void PictureBoxT_Paint(object sender, PaintEventArgs e) {
			// The mirror flag is read once into a local, so every label in one paint sees the same
			// value. Only the non-mill path below reads it.
			bool lMirrorImage = bMirrorIs;

			// Mill mode has no mirroring at all. Positions depend only on the type index and on
			// the two inversion flags bInvTaper and bInvDiam.
			if (modMill) {
				int iIndexType = comboTypeT.SelectedIndex;
				// For type 10 with bEdgeActiv set, copies of the thread bitmap are stacked upward
				// from the base picture. Each copy is drawn 80x24 at x = 60, one 23 px step higher
				// than the last.
				if (iIndexType == 10 && bEdgeActiv) {		// thread
					// Starting the count at 1 means a failed conversion draws no copies, because
					// the loop runs from 1 while i < iTime.
					int	iTime = 1;
					try {
						// Any exception from the conversion is swallowed, leaving iTime at 1.
						iTime = Convert.ToInt32(numTeeth.Value);
					} catch { }
					// Draws iTime - 1 copies. For example, a tooth count of 4 gives i = 1..3, so
					// copies appear at y = 332, 309 and 286.
					for (int i = 1; i < iTime; i++) {
						// Caps the stack inside the picture. 23 * 15 = 345 still fits (topmost y =
						// 10), but 23 * 16 = 368 exceeds 355, so at most 15 copies are drawn.
						if (23 * i > 355)
							break;
						// Each image is 24 px tall while the step is 23 px, so neighbouring copies
						// overlap by one pixel.
						e.Graphics.DrawImage(ResourceBitmap.ToolM10thread, 60, 355 - (23 * i), 80, 24);
					}
				}

				// Index 0 gets no labels at all in mill mode.
				if (iIndexType > 0) {
					int iOffsX = 0, iOffsY = 0;
					// The L label uses colorDraw[0]. Types 6, 11, and type 5 without an inverted
					// taper move it 10 px left, to x = 15; all others draw it at (25, 165).
					brushDraw.Color = colorDraw[0];
					if (iIndexType == 6 || (iIndexType == 5 && !bInvTaper) || iIndexType == 11) {
						iOffsX = -10;
					}
					e.Graphics.DrawString("L", fontDraw, brushDraw, 25 + iOffsX, 165);
					// Lc uses colorDraw[1]. iOffsX still holds L's shift here, but every type that
					// had that shift overwrites it below, so Lc never inherits it.
					brushDraw.Color = colorDraw[1];
					String sLc = "Lc";
					// For type 5 the label carries a sign prefix chosen by bInvDiam. bInvTaper
					// then decides whether Lc also moves up 15 px.
					if (iIndexType == 5) {
						if (bInvDiam)
							sLc = "-/+Lc";
						else
							sLc = "+/-Lc";
						if (bInvTaper) {
							iOffsX = 10;
							iOffsY = -15;
						}
						else {
							iOffsX = 10;
						}
					}
					else if (iIndexType == 6 || iIndexType == 9 || iIndexType == 10 || iIndexType == 11) {
						iOffsX = 25;
						if (iIndexType == 10) {
							iOffsX = 10;
							if (bInvDiam)
								sLc = "-/+Lc";
							else
								sLc = "+/-Lc";
						}
						if (iIndexType != 10) {
							iOffsY = 15;
							if (iIndexType == 11)
								iOffsY = 5;
						}
					}
					// Lc is placed at 138 + iOffsX, 330 + iOffsY. For example, type 5 with an
					// inverted taper gives (148, 315).
					e.Graphics.DrawString(sLc, fontDraw, brushDraw, 138 + iOffsX, 330 + iOffsY);

					// Dimension arrows exist only for types 5, 9 and 10. Each arrow is two
					// vertical extension lines, a horizontal shaft, and arrowheads built from
					// three stacked horizontal strokes of 6, 4 and 2 px on each side of the shaft.
					if (iIndexType == 5 || iIndexType == 9 || iIndexType == 10) {
						if (iIndexType == 5) {
							if (bInvTaper) {
								if (bInvDiam) {
									// Inverted taper and inverted diameter: the shaft runs from 50
									// to 130, past the extension lines at 79 and 121. The heads
									// sit just outside those lines and point inward toward them.
									e.Graphics.DrawLine(penArrow, 79, 327, 79, 338);
									e.Graphics.DrawLine(penArrow, 121, 326, 121, 338);
									e.Graphics.DrawLine(penArrow, 50, 330, 130, 330);

									e.Graphics.DrawLine(penArrow, 72, 329, 77, 329);
									e.Graphics.DrawLine(penArrow, 72, 328, 75, 328);
									e.Graphics.DrawLine(penArrow, 72, 327, 73, 327);

									e.Graphics.DrawLine(penArrow, 72, 331, 77, 331);
									e.Graphics.DrawLine(penArrow, 72, 332, 75, 332);
									e.Graphics.DrawLine(penArrow, 72, 333, 73, 333);

									e.Graphics.DrawLine(penArrow, 123, 329, 128, 329);
									e.Graphics.DrawLine(penArrow, 125, 328, 128, 328);
									e.Graphics.DrawLine(penArrow, 127, 327, 128, 327);

									e.Graphics.DrawLine(penArrow, 123, 331, 128, 331);
									e.Graphics.DrawLine(penArrow, 125, 332, 128, 332);
									e.Graphics.DrawLine(penArrow, 127, 333, 128, 333);
								}
								else {
									// Inverted taper with normal diameter: extension lines at 63
									// and 136 reach from 379 to 407. The shaft at 403 lies between
									// them, with heads whose tips at 65 and 134 point outward to
									// the lines.
									e.Graphics.DrawLine(penArrow, 63, 379, 63, 407);
									e.Graphics.DrawLine(penArrow, 136, 379, 136, 407);
									e.Graphics.DrawLine(penArrow, 64, 403, 135, 403);

									e.Graphics.DrawLine(penArrow, 65, 402, 70, 402);
									e.Graphics.DrawLine(penArrow, 67, 401, 70, 401);
									e.Graphics.DrawLine(penArrow, 69, 400, 70, 400);

									e.Graphics.DrawLine(penArrow, 65, 404, 70, 404);
									e.Graphics.DrawLine(penArrow, 67, 405, 70, 405);
									e.Graphics.DrawLine(penArrow, 69, 406, 70, 406);

									e.Graphics.DrawLine(penArrow, 129, 402, 134, 402);
									e.Graphics.DrawLine(penArrow, 129, 401, 132, 401);
									e.Graphics.DrawLine(penArrow, 129, 400, 130, 400);

									e.Graphics.DrawLine(penArrow, 129, 404, 134, 404);
									e.Graphics.DrawLine(penArrow, 129, 405, 132, 405);
									e.Graphics.DrawLine(penArrow, 129, 406, 130, 406);
								}
							}
							else {
								if (!bInvDiam) {
									// Normal taper and diameter: short extension lines at 53 and
									// 147. The shaft at y = 291 is drawn in two pieces, 54..81 and
									// 119..146, leaving the middle 82..118 empty.
									e.Graphics.DrawLine(penArrow, 53, 288, 53, 301);
									e.Graphics.DrawLine(penArrow, 147, 288, 147, 301);
									e.Graphics.DrawLine(penArrow, 54, 291, 81, 291);

									e.Graphics.DrawLine(penArrow, 119, 291, 146, 291);
									e.Graphics.DrawLine(penArrow, 55, 290, 60, 290);
									e.Graphics.DrawLine(penArrow, 57, 289, 60, 289);
									e.Graphics.DrawLine(penArrow, 59, 288, 60, 288);

									e.Graphics.DrawLine(penArrow, 55, 292, 60, 292);
									e.Graphics.DrawLine(penArrow, 57, 293, 60, 293);
									e.Graphics.DrawLine(penArrow, 59, 294, 60, 294);

									e.Graphics.DrawLine(penArrow, 140, 290, 145, 290);
									e.Graphics.DrawLine(penArrow, 140, 289, 143, 289);
									e.Graphics.DrawLine(penArrow, 140, 288, 141, 288);

									e.Graphics.DrawLine(penArrow, 140, 292, 145, 292);
									e.Graphics.DrawLine(penArrow, 140, 293, 143, 293);
									e.Graphics.DrawLine(penArrow, 140, 294, 141, 294);
								}
								else {
									// Normal taper with inverted diameter: a narrower arrow
									// between extension lines at 82 and 118, with its shaft at y =
									// 403.
									e.Graphics.DrawLine(penArrow, 82, 379, 82, 407);
									e.Graphics.DrawLine(penArrow, 118, 379, 118, 407);
									e.Graphics.DrawLine(penArrow, 83, 403, 117, 403);

									e.Graphics.DrawLine(penArrow, 84, 402, 89, 402);
									e.Graphics.DrawLine(penArrow, 86, 401, 89, 401);
									e.Graphics.DrawLine(penArrow, 88, 400, 89, 400);

									e.Graphics.DrawLine(penArrow, 84, 404, 89, 404);
									e.Graphics.DrawLine(penArrow, 86, 405, 89, 405);
									e.Graphics.DrawLine(penArrow, 88, 406, 89, 406);

									e.Graphics.DrawLine(penArrow, 111, 402, 116, 402);
									e.Graphics.DrawLine(penArrow, 111, 401, 114, 401);
									e.Graphics.DrawLine(penArrow, 111, 400, 112, 400);

									e.Graphics.DrawLine(penArrow, 111, 404, 116, 404);
									e.Graphics.DrawLine(penArrow, 111, 405, 114, 405);
									e.Graphics.DrawLine(penArrow, 111, 406, 112, 406);
								}
							}
						}
						else if (iIndexType == 10) {				// thread
							// Thread with inverted diameter uses extension lines at 81 and 117.
							// Without inversion the lines move out to 63 and 137 and start higher,
							// at y = 369.
							if (bInvDiam) {
								e.Graphics.DrawLine(penArrow, 81, 379, 81, 407);
								e.Graphics.DrawLine(penArrow, 117, 379, 117, 407);
								e.Graphics.DrawLine(penArrow, 82, 403, 116, 403);

								e.Graphics.DrawLine(penArrow, 83, 402, 88, 402);
								e.Graphics.DrawLine(penArrow, 85, 401, 88, 401);
								e.Graphics.DrawLine(penArrow, 87, 400, 88, 400);

								e.Graphics.DrawLine(penArrow, 83, 404, 88, 404);
								e.Graphics.DrawLine(penArrow, 85, 405, 88, 405);
								e.Graphics.DrawLine(penArrow, 87, 406, 88, 406);

								e.Graphics.DrawLine(penArrow, 110, 402, 115, 402);
								e.Graphics.DrawLine(penArrow, 110, 401, 113, 401);
								e.Graphics.DrawLine(penArrow, 110, 400, 111, 400);

								e.Graphics.DrawLine(penArrow, 110, 404, 115, 404);
								e.Graphics.DrawLine(penArrow, 110, 405, 113, 405);
								e.Graphics.DrawLine(penArrow, 110, 406, 111, 406);
							}
							else {
								e.Graphics.DrawLine(penArrow, 63, 369, 63, 407);
								e.Graphics.DrawLine(penArrow, 137, 369, 137, 407);
								e.Graphics.DrawLine(penArrow, 64, 403, 136, 403);

								e.Graphics.DrawLine(penArrow, 65, 402, 70, 402);
								e.Graphics.DrawLine(penArrow, 67, 401, 70, 401);
								e.Graphics.DrawLine(penArrow, 69, 400, 70, 400);

								e.Graphics.DrawLine(penArrow, 65, 403, 70, 403);
								e.Graphics.DrawLine(penArrow, 67, 404, 70, 404);
								e.Graphics.DrawLine(penArrow, 69, 405, 70, 405);

								e.Graphics.DrawLine(penArrow, 130, 402, 135, 402);
								e.Graphics.DrawLine(penArrow, 130, 401, 133, 401);
								e.Graphics.DrawLine(penArrow, 130, 400, 131, 400);

								e.Graphics.DrawLine(penArrow, 130, 403, 135, 403);
								e.Graphics.DrawLine(penArrow, 130, 404, 133, 404);
								e.Graphics.DrawLine(penArrow, 130, 405, 131, 405);
							}
						}
						else {
							// The remaining arrow type is 9. Without inverted diameter its
							// extension lines stand at 71 and 128.
							if (!bInvDiam) {
								e.Graphics.DrawLine(penArrow, 71, 379, 71, 407);
								e.Graphics.DrawLine(penArrow, 128, 379, 128, 407);
								e.Graphics.DrawLine(penArrow, 72, 403, 127, 403);

								e.Graphics.DrawLine(penArrow, 73, 402, 78, 402);
								e.Graphics.DrawLine(penArrow, 75, 401, 78, 401);
								e.Graphics.DrawLine(penArrow, 77, 400, 78, 400);

								e.Graphics.DrawLine(penArrow, 73, 404, 78, 404);
								e.Graphics.DrawLine(penArrow, 75, 405, 78, 405);
								e.Graphics.DrawLine(penArrow, 77, 406, 78, 406);


								e.Graphics.DrawLine(penArrow, 121, 402, 126, 402);
								e.Graphics.DrawLine(penArrow, 121, 401, 124, 401);
								e.Graphics.DrawLine(penArrow, 121, 400, 122, 400);

								e.Graphics.DrawLine(penArrow, 121, 404, 126, 404);
								e.Graphics.DrawLine(penArrow, 121, 405, 124, 405);
								e.Graphics.DrawLine(penArrow, 121, 406, 122, 406);
							}
							else {
								// With inverted diameter each extension line is drawn in two
								// segments. The gaps are at y 376..378 on the left and 372..380 on
								// the right.
								e.Graphics.DrawLine(penArrow, 60, 369, 60, 375);
								e.Graphics.DrawLine(penArrow, 60, 379, 60, 407);
								e.Graphics.DrawLine(penArrow, 139, 369, 139, 371);
								e.Graphics.DrawLine(penArrow, 139, 381, 139, 407);
								e.Graphics.DrawLine(penArrow, 61, 403, 138, 403);

								e.Graphics.DrawLine(penArrow, 62, 402, 67, 402);
								e.Graphics.DrawLine(penArrow, 64, 401, 67, 401);
								e.Graphics.DrawLine(penArrow, 66, 400, 67, 400);

								e.Graphics.DrawLine(penArrow, 62, 404, 67, 404);
								e.Graphics.DrawLine(penArrow, 64, 405, 67, 405);
								e.Graphics.DrawLine(penArrow, 66, 406, 67, 406);



								e.Graphics.DrawLine(penArrow, 132, 402, 137, 402);
								e.Graphics.DrawLine(penArrow, 132, 401, 135, 401);
								e.Graphics.DrawLine(penArrow, 132, 400, 133, 400);

								e.Graphics.DrawLine(penArrow, 132, 404, 137, 404);
								e.Graphics.DrawLine(penArrow, 132, 405, 135, 405);
								e.Graphics.DrawLine(penArrow, 132, 406, 133, 406);
							}
						}
					}

					// D uses colorDraw[2] at (92, 382) by default. Type 5 moves it to (52, 309)
					// with both inversions, and to (122, 272) with neither. The final else also
					// resets iOffsY to 0, which the A label below relies on for types 3 and 4.
					brushDraw.Color = colorDraw[2];
					if (iIndexType == 5 && bInvDiam) {
						if (bInvTaper) {
							iOffsX = -40;
							iOffsY = -73;
						}
						else {
							iOffsX = 0;
							iOffsY = 0;
						}
					}
					else if (iIndexType == 5 && !bInvDiam && !bInvTaper) {
						iOffsX = 30;
						iOffsY = -110;
					}
					else {
						iOffsX = 0;
						iOffsY = 0;
					}
					e.Graphics.DrawString("D", fontDraw, brushDraw, 92 + iOffsX, 382 + iOffsY);

					// Ds sits at a fixed spot (130, 40) for every type that reaches here.
					brushDraw.Color = colorDraw[3];
					e.Graphics.DrawString("Ds", fontDraw, brushDraw, 130, 40);

					// Radius r appears only for types 1, 5, 6, 9 and 11, always at y = 382. Its x
					// is 180 for 6 and 11, 170 for 9, 165 for type 5 with inverted taper, and 145
					// otherwise.
					if (iIndexType == 1 || iIndexType == 5 || iIndexType == 6 || iIndexType == 9 || iIndexType == 11) {
						iOffsX = 0;
						if (iIndexType == 6 || iIndexType == 11)
							iOffsX = 35;
						else if (iIndexType == 9)
							iOffsX = 25;
						else if (iIndexType == 5 && bInvTaper)
							iOffsX = 20;
						brushDraw.Color = colorDraw[4];
						e.Graphics.DrawString("r", fontDraw, brushDraw, 145 + iOffsX, 382);
					}

					// Label A is drawn for types 3, 4, 5 and 10. Types 3 and 4 do not set iOffsY
					// here, so they use the 0 left by the D branch and draw at (60, 320).
					if (iIndexType == 3 || iIndexType == 4 || iIndexType == 5 || iIndexType == 10) {
						iOffsX = 0;
						String sTotal = "A";
						// For type 5 the text is replaced with a signed form by bInvTaper: "-/+ A"
						// at (138, 345) or "+/- A" at (125, 245). Type 10 keeps "A" and moves it
						// to (157, 357).
						if (iIndexType == 5) {
							sTotal += "+/-";
							if (bInvTaper) {
								sTotal = "-/+ A";
								iOffsX = 78;
								iOffsY = 25;
							}
							else {
								sTotal = "+/- A";
								iOffsX = 65;
								iOffsY = -75;
							}
						} else if (iIndexType == 10) {
							iOffsX = 97;
							iOffsY = 37;
						}
						brushDraw.Color = colorDraw[5];
						e.Graphics.DrawString(sTotal, fontDraw, brushDraw, 60 + iOffsX, 320 + iOffsY);
					}
				}
			}

			// Lathe path. In debug configuration a red one-pixel frame outlines the whole picture
			// box.
			if (!modMill) {
				if (Config.GetDebug)
					e.Graphics.DrawRectangle(SD.Pens.Red, 0, 0, pictureBoxT.Width - 1, pictureBoxT.Height - 1);
				// When bHandChanged is set, only the two hand captions are drawn and the handler
				// returns. Each caption gets a half-width, 40 px high box laid out with sf.
				if (bHandChanged) {
					// The default box is the bottom-left half. comboDir index 3 moves it to the
					// top-right half, 10 px from the top.
					SD.RectangleF rectDraw = new SD.RectangleF(0, pictureBoxT.Height - 40, pictureBoxT.Width / 2, 40);
					if (comboDir.SelectedIndex == 3)
						rectDraw = new SD.RectangleF(pictureBoxT.Width / 2, 10, pictureBoxT.Width / 2, 40);
					e.Graphics.DrawString(COffset_Language.HolderHandRight, fontDraw, SD.Brushes.Black, rectDraw, sf);
					// The second caption takes the other half. For a 200 px wide box, a first box
					// at X = 0 becomes X = 100, and a first box at X = 100 becomes X = 0.
					if (rectDraw.X < 1.0F)
						rectDraw.X += rectDraw.Width;
					else
						rectDraw.X -= rectDraw.Width;
					e.Graphics.DrawString(COffset_Language.HolderHandLeft, fontDraw, SD.Brushes.Black, rectDraw, sf);
					return;
				}
				// bActivMirr is true only for comboDir index 3. In the branches below it mostly
				// moves labels vertically, for example flipping them between bottom and top.
				Boolean bActivMirr = false;
				if (comboDir != null)
					bActivMirr = (comboDir.SelectedIndex == 3);

				// Holder tab (index 2) labels holder dimensions. iType is the holder kind, and
				// cuttingType selects the groove, polygon, triangle or other layouts.
				if (tabcontrolMain.SelectedIndex == 2) {		//  holder tool
					int iType = comboHolderType.SelectedIndex;
					// Nothing is labelled without a picture, for comboTypeT index 0, or for
					// indexes from iNrLatheTool upward. Those higher indexes are mill tools,
					// handled in the else branch.
					if (pictureBoxT.Image == null || comboTypeT.SelectedIndex == 0 || comboTypeT.SelectedIndex > iNrLatheTool - 1)
						return;
					int iOffsX = 0, iOffsY = 0;
					brushDraw.Color = colorDrawH[0];
					// The horizontal pattern used throughout: the offset applies when exactly one
					// of bActivMirr and lMirrorImage is true, and two set flags cancel. A
					// therefore lands at x = 152 in that case and x = 12 otherwise, always at y =
					// 185.
					if(bActivMirr) {
						if(!lMirrorImage)
							iOffsX = 140;
					} else if(lMirrorImage)
						iOffsX = 140;
					e.Graphics.DrawString("A", fontDraw, brushDraw, 12 + iOffsX, 185);

					brushDraw.Color = colorDrawH[1];
					iOffsX = 0;
					// B's base: without comboDir mirroring it sits low (y = 313), with mirroring
					// at y = 68. It shifts 100 px right when exactly one mirror flag is set.
					if (!bActivMirr) {
						iOffsY = 245;
						if(lMirrorImage)
							iOffsX = 100;
					}
					else {
						iOffsY = 0;
						if(!lMirrorImage)
							iOffsX = 100;
					}
					// Groove holders of kind 4 raise B to y = 280 when not direction-mirrored, or
					// drop it to y = 80 when mirrored. With a single mirror flag, 21 is subtracted
					// from the 100 px base shift (x = 112); otherwise x = 70.
					if (iType == 4 && cuttingType == CuttingTypeLathe.Groove) {
						if (!bActivMirr) {
							iOffsY = 212;
							if(lMirrorImage)
								iOffsX -= 21;
							else
								iOffsX = 37;
						}
						else {
							iOffsY = 12;
							if(!lMirrorImage)
								iOffsX -= 21;
							else
								iOffsX = 37;
						}
					}
					else if(cuttingType == CuttingTypeLathe.Polygon) {
						// Polygon holders of kind 4 and above drop B to y = 78 only under
						// direction mirroring.
						if (iType > 3) {
							if(bActivMirr) {
								iOffsY = 10;
							}
						}
					}
					else if(cuttingType == CuttingTypeLathe.Triangle) {
						// Triangle holders above kind 8 lower B to y = 293 when not
						// direction-mirrored.
						if (iType > 8) {
							if(!bActivMirr)
								iOffsY = 225;
						}
					}

					e.Graphics.DrawString("B", fontDraw, brushDraw, 33 + iOffsX, 68 + iOffsY);

					// C's base is the top edge (y = 2) without direction mirroring and y = 358
					// with it. It moves 40 px left when exactly one mirror flag is set.
					brushDraw.Color = colorDrawH[2];
					iOffsX = 0;
					if (!bActivMirr) {
						iOffsY = -356;
						if(lMirrorImage)
							iOffsX = -40;
					}
					else {
						iOffsY = 0;
						if(!lMirrorImage)
							iOffsX = -40;
					}
					// Grooves fix y at 2 or 357. Kinds above 3 use x offsets of 10 or -50 and
					// lower kinds use -3 or -36, each picking the second value when exactly one
					// mirror flag is set.
					if (cuttingType == CuttingTypeLathe.Groove) {
						if (!bActivMirr)
							iOffsY = -356;
						else
							iOffsY = -1;
						if (iType > 3) {
							if (bActivMirr) {
								if (lMirrorImage)
									iOffsX = 10;
								else
									iOffsX = -50;
							}
							else {
								if (lMirrorImage)
									iOffsX = -50;
								else
									iOffsX = 10;
							}
						}
						else {
							if(bActivMirr) {
								if(lMirrorImage)
									iOffsX = -3;
								else
									iOffsX = -36;
							}
							else {
								if(lMirrorImage)
									iOffsX = -36;
								else
									iOffsX = -3;
							}
						}
					}
					else if(cuttingType == CuttingTypeLathe.Polygon) {
						// Polygon holders above kind 3 use 10 or -51 on the same single-flag rule.
						// Lower polygon kinds keep the base position.
						if (iType > 3) {
							if (bActivMirr) {
								if (lMirrorImage)
									iOffsX = 10;
								else
									iOffsX = -51;
							}
							else {
								if (lMirrorImage)
									iOffsX = -51;
								else
									iOffsX = 10;
							}
						}
					}
					else if(cuttingType == CuttingTypeLathe.Triangle) {
						// Triangle holders below kind 8 use -5 or -35. Kinds 8 and above keep the
						// base offsets.
						if (iType < 8) {
							if (bActivMirr) {
								if(lMirrorImage)
									iOffsX = -5;
								else
									iOffsX = -35;
							}
							else {
								if(lMirrorImage)
									iOffsX = -35;
								else
									iOffsX = -5;
							}
						}
					}

					e.Graphics.DrawString("C", fontDraw, brushDraw, 112 + iOffsX, 358 + iOffsY);

					// D's base is y = 210 without direction mirroring and y = 150 with it. It
					// moves 14 px left when exactly one mirror flag is set.
					brushDraw.Color = colorDrawH[3];
					iOffsX = 0;
					if (!bActivMirr) {
						iOffsY = 60;
						if(lMirrorImage)
							iOffsX = -14;
					}
					else {
						iOffsY = 0;
						if(!lMirrorImage)
							iOffsX = -14;
					}
					// Grooves put D at y = 280 or 82. Kinds 1 and 2 then use 38 or -48, and kind 4
					// gets its own y (370 or 14) and x (-21 or -14).
					if (cuttingType == CuttingTypeLathe.Groove) {
						if (!bActivMirr) {
							iOffsY = 130;
							if (lMirrorImage)
								iOffsX = -20;
							else
								iOffsX = 6;
						}
						else {
							iOffsY = -68;
							if (lMirrorImage)
								iOffsX = 6;
							else
								iOffsX = -20;
						}
						if (iType == 2 || iType == 1) {
							if (bActivMirr) {
								if (lMirrorImage)
									iOffsX = 38;
								else
									iOffsX = -48;
							}
							else {
								if (lMirrorImage)
									iOffsX = -48;
								else
									iOffsX = 38;
							}
						}
						if (iType == 4) {
							if (bActivMirr) {
								iOffsY = -136;
								if (lMirrorImage)
									iOffsX = -21;
								else
									iOffsX = -14;
							}
							else {
								iOffsY = 220;
								if (lMirrorImage)
									iOffsX = -14;
								else
									iOffsX = -21;
							}
						}
					}
					else if(cuttingType == CuttingTypeLathe.Polygon) {
						// Polygons use y = 280 or 82 as grooves do. Kinds up to 2 use 40 or -53,
						// and kinds above 8 use y = 200 or 159 with x of -14 or -2.
						if (bActivMirr) {
							iOffsY = -68;
							if (lMirrorImage)
								iOffsX = 14;
							else
								iOffsX = -33;
						}
						else {
							iOffsY = 130;
							if (lMirrorImage)
								iOffsX = -33;
							else
								iOffsX = 14;
						}
						if (iType <= 2) {
							if (bActivMirr) {
								if (lMirrorImage)
									iOffsX = 40;
								else
									iOffsX = -53;
							}
							else {
								if (lMirrorImage)
									iOffsX = -53;
								else
									iOffsX = 40;
							}
						}
						if (iType > 8) {
							if (bActivMirr) {
								iOffsY = 9;
								if (lMirrorImage)
									iOffsX = -14;
								else
									iOffsX = -2;
							}
							else {
								iOffsY = 50;
								if (lMirrorImage)
									iOffsX = -2;
								else
									iOffsX = -14;
							}
						}
					}
					else if(cuttingType == CuttingTypeLathe.Triangle) {
						// For triangle kind 4, iOffsX = 110 fails the < 100 test below, so D is
						// not drawn. Triangle kinds above 8 get explicit positions instead.
						if (iType == 4)
							iOffsX = 110;
						if (iType > 8) {
							if (bActivMirr) {
								iOffsY = -1;
								if (lMirrorImage)
									iOffsX = -21;
								else
									iOffsX = 8;
							}
							else {
								iOffsY = 60;
								if (lMirrorImage)
									iOffsX = 8;
								else
									iOffsX = -21;
							}
						}
					} else if (iType > 8) {
						if (bActivMirr) {
							if(lMirrorImage)
								iOffsX = -21;
							else
								iOffsX = 9;
						}
						else {
							if(!lMirrorImage)
								iOffsX = -21;
							else
								iOffsX = 9;
						}
					}

					// D is skipped for kinds 6 and 7, and whenever iOffsX reached 100 or more.
					if(iType != 6 && iType != 7) {
						if(iOffsX < 100)
							e.Graphics.DrawString("D", fontDraw, brushDraw, 98 + iOffsX, 150 + iOffsY);
					}

					// E's base is y = 309 without direction mirroring and y = 74 with it. It moves
					// 115 px left (to x = 35) when exactly one mirror flag is set.
					iOffsX = 0;
					if (!bActivMirr) {
						iOffsY = 235;
						if(lMirrorImage)
							iOffsX = -115;
					}
					else {
						iOffsY = 0;
						if(!lMirrorImage)
							iOffsX = -115;
					}
					brushDraw.Color = colorDrawH[4];
					// Grooves place E at x = 161 or 24 and y = 236 or 144, with kind 3 at 219 or
					// 162. Kinds above 3 set -150, which hides E.
					if (cuttingType == CuttingTypeLathe.Groove) {
						if (!bActivMirr) {
							if(lMirrorImage)
								iOffsX = -126;
							else
								iOffsX = 11;
							iOffsY = 162;
							if (iType == 3)
								iOffsY = 145;
						}
						else {
							if(!lMirrorImage)
								iOffsX = -126;
							else
								iOffsX = 11;
							iOffsY = 70;
							if (iType == 3)
								iOffsY = 88;
						}
						if (iType > 3)
							iOffsX = -150;
					}
					else if(cuttingType == CuttingTypeLathe.Polygon) {
						// Polygons behave like grooves with slightly different y. Kinds above 8
						// switch to colorDrawH[5] and to y = 327 or 54.
						if (!bActivMirr) {
							if(lMirrorImage)
								iOffsX = -125;
							else
								iOffsX = 11;
							if (iType == 3)
								iOffsY = 150;
							else
								iOffsY = 163;
						}
						else {
							if(!lMirrorImage)
								iOffsX = -125;
							else
								iOffsX = 11;
							iOffsY = 70;
							if (iType == 3)
								iOffsY = 86;
						}
						if (iType > 8) {
							brushDraw.Color = colorDrawH[5];
							if (!bActivMirr) {
								iOffsY = 253;
								if(lMirrorImage)
									iOffsX = -148;
								else
									iOffsX = 12;
							}
							else {
								iOffsY = -20;
								if(!lMirrorImage)
									iOffsX = -148;
								else
									iOffsX = 12;
							}
						}
					}
					else if(cuttingType == CuttingTypeLathe.Triangle) {
						// Triangles draw E in colorDrawH[5] low (y = 337) or high (y = 45), and
						// hide it for kind 4. Kinds 3 and 5 return to colorDrawH[4] with their own
						// spots.
						brushDraw.Color = colorDrawH[5];
						if (!bActivMirr) {
							iOffsY = 263;
							if(lMirrorImage)
								iOffsX = -139;
							else
								iOffsX = 2;
						}
						else {
							iOffsY = -29;
							if(!lMirrorImage)
								iOffsX = -139;
							else
								iOffsX = 2;
						}
						if (iType == 4)
							iOffsX = -150;
						if (iType == 3 || iType == 5) {
							brushDraw.Color = colorDrawH[4];
							if (!bActivMirr) {
								if(lMirrorImage)
									iOffsX = -115;
								else
									iOffsX = 0;
								iOffsY = 225;
								if (iType == 5)
									iOffsY = 213;
							}
							else {
								if(!lMirrorImage)
									iOffsX = -115;
								else
									iOffsX = 0;
								iOffsY = 8;
								if (iType == 5)
									iOffsY = 20;
							}
						}
					}
					else if(iType == 6) {
						iOffsX = -150;
					}
					else if(iType == 3) {
						brushDraw.Color = colorDrawH[5];
						if (!bActivMirr) {
							iOffsY = 244;
							if (lMirrorImage)
								iOffsX -= 25;
						}
						else {
							iOffsY = -10;
							if (!lMirrorImage)
								iOffsX -= 25;
						}
					}
					else if(iType == 4 || iType == 1) {
						if (!bActivMirr)
							iOffsY = 252;
						else
							iOffsY = -18;
					}
					else if(iType == 5) {
						brushDraw.Color = colorDrawH[5];
						if (!bActivMirr) {
							iOffsY = 252;
							if (lMirrorImage)
								iOffsX -= 25;
						}
						else {
							iOffsY = -20;
							if (!lMirrorImage)
								iOffsX -= 25;
						}
					}
					else if(iType == 7) {
						if (!bActivMirr)
							iOffsY = 225;
						else
							iOffsY = 10;
					}
					else if(iType == 8) {
						if (!bActivMirr)
							iOffsY = 190;
						else
							iOffsY = 42;
					}
					else if(iType > 8) {
						brushDraw.Color = colorDrawH[5];
						if (!bActivMirr) {
							iOffsY = 257;
							if(iType > 10)
								iOffsY = 262;
							if (lMirrorImage)
								iOffsX -= 25;
						}
						else {
							iOffsY = -23;
							if(iType > 10)
								iOffsY = -28;
							if (!lMirrorImage)
								iOffsX -= 25;
						}
					}

					// -150 is the value that hides E. Anything above it, for example -148 for
					// polygons above kind 8, still draws, in that case at x = 2.
					if(iOffsX > -150) {
						e.Graphics.DrawString("E", fontDraw, brushDraw, 150 + iOffsX, 74 + iOffsY);
					}

					// F applies only to cutting types whose numeric value is below 4, and only for
					// kinds 1, 2, 3, 5, 9, 10 and 11. It starts hidden at -150 until a branch
					// assigns a real offset.
					if((int)cuttingType < 4) {
						iOffsX = -150;
						if(iType == 1 || iType == 2 || iType == 3 || iType == 5 || iType == 9 || iType == 10 || iType == 11) {
							brushDraw.Color = colorDrawH[6];
							// F sits at x = 128, or 59 when exactly one mirror flag is set, and at
							// y = 18 unless a branch below changes it.
							if (bActivMirr) {
								if(lMirrorImage)
									iOffsX = 0;
								else
									iOffsX = -69;
							}
							else {
								if(lMirrorImage)
									iOffsX = -69;
								else
									iOffsX = 0;
							}

							iOffsY = 0;
							// Polygons place F at y = 140 or 220 and kinds above 8 at y = 363 or
							// 18. Kinds 1 and 2 are hidden again at the end, after their position
							// has been computed.
							if (cuttingType == CuttingTypeLathe.Polygon) {
								if (!bActivMirr) {
									iOffsY = 122;
									if(lMirrorImage)
										iOffsX = -111;
									else
										iOffsX = 40;
								}
								else {
									iOffsY = 202;
									if(lMirrorImage)
										iOffsX = 40;
									else
										iOffsX = -111;
								}

								if (iType > 8) {
									if (!bActivMirr) {
										iOffsY = 345;
										if(lMirrorImage)
											iOffsX = -76;
										else
											iOffsX = 5;
									}
									else {
										iOffsY = 0;
										if(lMirrorImage)
											iOffsX = 5;
										else
											iOffsX = -76;
									}
								}
								if (iType == 1 || iType == 2)
									iOffsX = -150;
							}
							else if(cuttingType == CuttingTypeLathe.Triangle) {
								// Triangles show F only for kinds 1, 2 and 9. It sits at y = 373
								// or 7.
								if (!bActivMirr) {
									iOffsY = 355;
									if(lMirrorImage)
										iOffsX = -67;
									else
										iOffsX = -5;
								}
								else {
									iOffsY = -11;
									if(lMirrorImage)
										iOffsX = -5;
									else
										iOffsX = -67;
								}

								if (iType != 1 && iType != 2 && iType != 9)
									iOffsX = -150;
							}
							else {
								// The remaining types hide F for kinds 1 and 2. Non-mirrored rows
								// start at 353, with 368, 373 and 363 for kinds above 8, kind 11
								// and kind 5. Mirrored rows stay at 18 except for kinds above 8,
								// kind 11 and kind 3.
								if (iType == 1 || iType == 2)
									iOffsX = -150;
								if (!bActivMirr) {
									iOffsY = 335;
									if (iType > 8)
										iOffsY = 350;
									if (iType == 11)
										iOffsY = 355;
									if (iType == 5)
										iOffsY = 345;
								}
								else {
									if (iType > 8)
										iOffsY = -2;
									if (iType == 11)
										iOffsY = -9;
									if (iType == 3)
										iOffsY = 12;
								}
							}

							if(iOffsX > -150) {
								e.Graphics.DrawString("F", fontDraw, brushDraw, 128 + iOffsX, 18 + iOffsY);
							}
						}
					}

					// τ belongs only to cutting types whose numeric value is below 3, and only
					// triangle kind 5 and diamond kinds 1-5, 9 and 10 print it. It is black at
					// (80, 363) low or (80, 17) high; triangles not direction-mirrored use (84 or
					// 100, 342).
					if((int)cuttingType < 3) {
						iOffsX = 0;
						if (!bActivMirr) {
							iOffsY = 346;
							if (cuttingType == CuttingTypeLathe.Triangle) {
								if(lMirrorImage)
									iOffsX = 4;
								else
									iOffsX = 20;
								iOffsY = 325;
							}
						}
						else
							iOffsY = 0;
						brushDraw.Color = SD.Color.Black;
						if( (cuttingType == CuttingTypeLathe.Triangle && iType == 5)
							|| (cuttingType == CuttingTypeLathe.Diamond && ((iType >= 1 && iType <= 5) || iType == 9 || iType == 10)) ) {
							e.Graphics.DrawString("τ", fontDraw, brushDraw, 80 + iOffsX, 17 + iOffsY);
						}
					}

					if (cuttingType == CuttingTypeLathe.Polygon && iType > 8) {
						brushDraw.Color = colorDrawH[7];
						iOffsY = 0;
						if (!bActivMirr) {
							iOffsY = 362;
							if (lMirrorImage)
								iOffsX = -25;
							else
								iOffsX = 0;
						}
						else {
							if (lMirrorImage)
								iOffsX = 0;
							else
								iOffsX = -25;
						}
						// G is at (94, 372) or (69, 372) without direction mirroring and at (69,
						// 10) or (94, 10) with it. The second value applies when lMirrorImage is
						// set in the first case and clear in the second.
						e.Graphics.DrawString("G", fontDraw, brushDraw, 94 + iOffsX, 10 + iOffsY);

						brushDraw.Color = colorDrawH[8];
						// With lMirrorImage set, H gets a grey underline and moves right.
						// Otherwise it keeps G's x, for example (25, 85) when direction-mirrored
						// without lMirrorImage, since iOffsY is still 0 from G.
						if (!bActivMirr) {
							iOffsY = 188;
							if (lMirrorImage) {
								e.Graphics.DrawLine(SD.Pens.Gray, 90, 293, 110, 293);
								iOffsX = 35;
							}
						}
						else {
							if (lMirrorImage) {
								e.Graphics.DrawLine(SD.Pens.Gray, 92, 106, 120, 106);
								iOffsX = 40;
							}
						}
						e.Graphics.DrawString("H", fontDraw, brushDraw, 50 + iOffsX, 85 + iOffsY);

						brushDraw.Color = colorDrawH[4];
						if (!bActivMirr) {
							iOffsY = 152;
							if (lMirrorImage)
								iOffsX = 24;
						}
						else {
							if (!lMirrorImage)
								iOffsX = 24;
						}
						e.Graphics.DrawString("I", fontDraw, brushDraw, 83 + iOffsX, 114 + iOffsY);
					}

					// Triangle holders above kind 8 add a G at (41, 370) or (120, 370) without
					// direction mirroring, and at (41, 10) or (120, 10) with it, on the
					// single-flag rule.
					if (cuttingType == CuttingTypeLathe.Triangle && iType > 8) {
						brushDraw.Color = colorDrawH[7];
						if (!bActivMirr) {
							iOffsY = 360;
							if (lMirrorImage)
								iOffsX = 79;
							else
								iOffsX = 0;
						}
						else {
							iOffsY = 0;
							if (lMirrorImage)
								iOffsX = 0;
							else
								iOffsX = 79;
						}
						e.Graphics.DrawString("G", fontDraw, brushDraw, 41 + iOffsX, 10 + iOffsY);
					}
				}
				else {
					int iIndexType;
					// Subtracting iNrLatheTool gives a positive index only for mill tools listed
					// after the lathe tools. For example, SelectedIndex = iNrLatheTool + 10 takes
					// the thread branch. Zero or negative falls through to the lathe tool kinds.
					iIndexType = comboTypeT.SelectedIndex - iNrLatheTool;
					if (iIndexType > 0) {
						int iOffsX = 0, iOffsY = 0;
						// Same thread stacking as mill mode, with the same 15-copy cap, but the
						// count comes from textExtraC. It is parsed with nfi and truncated by the
						// int cast, so "4.7" gives 4 and draws three copies. Empty or unparsable
						// text keeps 1 and draws none.
						if(iIndexType == 10 && bEdgeActiv) {		// thread
							int	iTime = 1;
							try {
								if(textExtraC.Text.Length > 0)
									iTime =  (int) Convert.ToDouble(textExtraC.Text, nfi);
							} catch { }
							for (int i = 1; i < iTime; i++) {
								if(23 * i > 355)
									break;
								e.Graphics.DrawImage(ResourceBitmap.ToolM10thread, 60, 355 - (23 * i), 80, 24);
							}
						}

						iOffsX = 0;
						iOffsY = 0;
						// L is placed exactly as in mill mode and is not affected by mirroring.
						brushDraw.Color = colorDraw[0];
						if (iIndexType == 6 || (iIndexType == 5 && !bInvTaper) || iIndexType == 11) {
							iOffsX = -10;
						}
						e.Graphics.DrawString("L", fontDraw, brushDraw, 25 + iOffsX, 165);

						// Lc uses colorDraw[3] here instead of colorDraw[1]. Direction mirroring
						// lifts it 270 px by default.
						brushDraw.Color = colorDraw[3];
						String sLc = "Lc";
						if (bActivMirr)
							iOffsY = -270;
						if (iIndexType == 5) {
							if (bInvDiam)
								sLc = "-/+Lc";
							else
								sLc = "+/-Lc";
							// Type 5 with inverted taper uses its own mirrored lift of -257
							// instead of -15. Without an inverted taper, type 5 keeps the default
							// (0 or -270).
							if (bInvTaper) {
								iOffsX = 10;
								iOffsY = -15;
								if (bActivMirr)
									iOffsY = -257;
							}
							else {
								iOffsX = 10;
							}
						}
						else if (iIndexType == 6 || iIndexType == 9 || iIndexType == 10 || iIndexType == 11) {
							iOffsX = 25;
							if (iIndexType == 10) {
								iOffsX = 10;
								if (bInvDiam)
									sLc = "-/+Lc";
								else
									sLc = "+/-Lc";
							}
							if (iIndexType != 10) {
								// Types 6, 9 and 11 lift by 285 px under mirroring, 280 for 6 and
								// 11. Without mirroring they drop 15 px, or 5 for type 11. Thread
								// (10) keeps the default lift.
								if(bActivMirr) {
									iOffsY = -285;
									if(iIndexType == 11 || iIndexType == 6)
										iOffsY = -280;
								} else {
									iOffsY = 15;
									if (iIndexType == 11)
										iOffsY = 5;
								}
							}
						}
						e.Graphics.DrawString(sLc, fontDraw, brushDraw, 138 + iOffsX, 330 + iOffsY);

						// Arrows reuse the mill shapes shifted by iOffsY. Type 5 starts from 0, or
						// -180 under mirroring, but both inverted-taper layouts replace that with
						// their own lift.
						if (iIndexType == 5 || iIndexType == 9 || iIndexType == 10) {
							if (iIndexType == 5) {
								iOffsY = 0;
								if (bActivMirr) {
									iOffsY = -180;
								}
								if (bInvTaper) {
									if (bInvDiam) {
										// Under mirroring the extension lines here run from 71 to
										// 102 and the shaft sits at y = 98. This is taller than
										// the non-mirrored 327..338 beside a shaft at 330.
										if (bActivMirr) {
											iOffsY = -232;
											e.Graphics.DrawLine(penArrow, 79, 303 + iOffsY, 79, 334 + iOffsY);
											e.Graphics.DrawLine(penArrow, 121, 303 + iOffsY, 121, 334 + iOffsY);
										}
										else {
											e.Graphics.DrawLine(penArrow, 79, 327 + iOffsY, 79, 338 + iOffsY);
											e.Graphics.DrawLine(penArrow, 121, 326 + iOffsY, 121, 338 + iOffsY);
										}

										e.Graphics.DrawLine(penArrow, 50, 330 + iOffsY, 130, 330 + iOffsY);

										e.Graphics.DrawLine(penArrow, 72, 329 + iOffsY, 77, 329 + iOffsY);
										e.Graphics.DrawLine(penArrow, 72, 328 + iOffsY, 75, 328 + iOffsY);
										e.Graphics.DrawLine(penArrow, 72, 327 + iOffsY, 73, 327 + iOffsY);

										e.Graphics.DrawLine(penArrow, 72, 331 + iOffsY, 77, 331 + iOffsY);
										e.Graphics.DrawLine(penArrow, 72, 332 + iOffsY, 75, 332 + iOffsY);
										e.Graphics.DrawLine(penArrow, 72, 333 + iOffsY, 73, 333 + iOffsY);

										e.Graphics.DrawLine(penArrow, 123, 329 + iOffsY, 128, 329 + iOffsY);
										e.Graphics.DrawLine(penArrow, 125, 328 + iOffsY, 128, 328 + iOffsY);
										e.Graphics.DrawLine(penArrow, 127, 327 + iOffsY, 128, 327 + iOffsY);

										e.Graphics.DrawLine(penArrow, 123, 331 + iOffsY, 128, 331 + iOffsY);
										e.Graphics.DrawLine(penArrow, 125, 332 + iOffsY, 128, 332 + iOffsY);
										e.Graphics.DrawLine(penArrow, 127, 333 + iOffsY, 128, 333 + iOffsY);
									}
									else {
										// The mirrored lift of -392 puts the shaft at y = 6. The
										// extension lines then run from 4 to 30, below the shaft,
										// as a vertical flip of the unmirrored 376..402 above a
										// shaft at 398.
										if (bActivMirr) {
											iOffsY = -392;
											e.Graphics.DrawLine(penArrow, 63, 396 + iOffsY, 63, 422 + iOffsY);
											e.Graphics.DrawLine(penArrow, 136, 396 + iOffsY, 136, 422 + iOffsY);
										}
										else {
											e.Graphics.DrawLine(penArrow, 63, 376 + iOffsY, 63, 402 + iOffsY);
											e.Graphics.DrawLine(penArrow, 136, 376 + iOffsY, 136, 402 + iOffsY);
										}

										e.Graphics.DrawLine(penArrow, 64, 398 + iOffsY, 135, 398 + iOffsY);

										e.Graphics.DrawLine(penArrow, 65, 397 + iOffsY,  70, 397 + iOffsY);
										e.Graphics.DrawLine(penArrow, 67, 396 + iOffsY,  70, 396 + iOffsY);
										e.Graphics.DrawLine(penArrow, 69, 395 + iOffsY,  70, 395 + iOffsY);

										e.Graphics.DrawLine(penArrow, 65, 399 + iOffsY, 70, 399 + iOffsY);
										e.Graphics.DrawLine(penArrow, 67, 400 + iOffsY, 70, 400 + iOffsY);
										e.Graphics.DrawLine(penArrow, 69, 401 + iOffsY, 70, 401 + iOffsY);

										e.Graphics.DrawLine(penArrow, 129, 397 + iOffsY, 134, 397 + iOffsY);
										e.Graphics.DrawLine(penArrow, 129, 396 + iOffsY, 132, 396 + iOffsY);
										e.Graphics.DrawLine(penArrow, 129, 395 + iOffsY, 130, 395 + iOffsY);

										e.Graphics.DrawLine(penArrow, 129, 399 + iOffsY, 134, 399 + iOffsY);
										e.Graphics.DrawLine(penArrow, 129, 400 + iOffsY, 132, 400 + iOffsY);
										e.Graphics.DrawLine(penArrow, 129, 401 + iOffsY, 130, 401 + iOffsY);
									}
								}
								else if (!bInvDiam) {
									e.Graphics.DrawLine(penArrow, 53, 288 + iOffsY, 53, 301 + iOffsY);
									e.Graphics.DrawLine(penArrow, 147, 288 + iOffsY, 147, 301 + iOffsY);
									e.Graphics.DrawLine(penArrow, 54, 291 + iOffsY, 81, 291 + iOffsY);

									e.Graphics.DrawLine(penArrow, 119, 291 + iOffsY, 146, 291 + iOffsY);
									e.Graphics.DrawLine(penArrow, 55, 290 + iOffsY, 60, 290 + iOffsY);
									e.Graphics.DrawLine(penArrow, 57, 289 + iOffsY, 60, 289 + iOffsY);
									e.Graphics.DrawLine(penArrow, 59, 288 + iOffsY, 60, 288 + iOffsY);

									e.Graphics.DrawLine(penArrow, 55, 292 + iOffsY, 60, 292 + iOffsY);
									e.Graphics.DrawLine(penArrow, 57, 293 + iOffsY, 60, 293 + iOffsY);
									e.Graphics.DrawLine(penArrow, 59, 294 + iOffsY, 60, 294 + iOffsY);

									e.Graphics.DrawLine(penArrow, 140, 290 + iOffsY, 145, 290 + iOffsY);
									e.Graphics.DrawLine(penArrow, 140, 289 + iOffsY, 143, 289 + iOffsY);
									e.Graphics.DrawLine(penArrow, 140, 288 + iOffsY, 141, 288 + iOffsY);

									e.Graphics.DrawLine(penArrow, 140, 292 + iOffsY, 145, 292 + iOffsY);
									e.Graphics.DrawLine(penArrow, 140, 293 + iOffsY, 143, 293 + iOffsY);
									e.Graphics.DrawLine(penArrow, 140, 294 + iOffsY, 141, 294 + iOffsY);
								}
								else {
									// Same flip as above for the narrow arrow between x = 82 and
									// 118.
									if (bActivMirr) {
										iOffsY = -392;
										e.Graphics.DrawLine(penArrow, 82, 396 + iOffsY, 82, 422 + iOffsY);
										e.Graphics.DrawLine(penArrow, 118, 396 + iOffsY, 118, 422 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 82, 376 + iOffsY, 82, 402 + iOffsY);
										e.Graphics.DrawLine(penArrow, 118, 376 + iOffsY, 118, 402 + iOffsY);
									}
									e.Graphics.DrawLine(penArrow, 83, 398 + iOffsY, 117, 398 + iOffsY);

									e.Graphics.DrawLine(penArrow, 84, 397 + iOffsY, 89, 397 + iOffsY);
									e.Graphics.DrawLine(penArrow, 86, 396 + iOffsY, 89, 396 + iOffsY);
									e.Graphics.DrawLine(penArrow, 88, 395 + iOffsY, 89, 395 + iOffsY);

									e.Graphics.DrawLine(penArrow, 84, 399 + iOffsY, 89, 399 + iOffsY);
									e.Graphics.DrawLine(penArrow, 86, 400 + iOffsY, 89, 400 + iOffsY);
									e.Graphics.DrawLine(penArrow, 88, 401 + iOffsY, 89, 401 + iOffsY);

									e.Graphics.DrawLine(penArrow, 111, 397 + iOffsY, 116, 397 + iOffsY);
									e.Graphics.DrawLine(penArrow, 111, 396 + iOffsY, 114, 396 + iOffsY);
									e.Graphics.DrawLine(penArrow, 111, 395 + iOffsY, 112, 395 + iOffsY);

									e.Graphics.DrawLine(penArrow, 111, 399 + iOffsY, 116, 399 + iOffsY);
									e.Graphics.DrawLine(penArrow, 111, 400 + iOffsY, 114, 400 + iOffsY);
									e.Graphics.DrawLine(penArrow, 111, 401 + iOffsY, 112, 401 + iOffsY);
								}
							}
							else if (iIndexType == 10) {				// thread
								// Thread arrows lift 397 px under mirroring, putting the shaft at
								// 403 - 397 = 6. The extension lines are listed from the lower
								// end, so they hang below the shaft.
								if(bActivMirr) {
									iOffsY = -397;
								}
								if (bInvDiam) {
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 81, 426 + iOffsY, 81, 400 + iOffsY);
										e.Graphics.DrawLine(penArrow, 117, 427 + iOffsY, 117, 400 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 81, 379 + iOffsY, 81, 406 + iOffsY);
										e.Graphics.DrawLine(penArrow, 117, 379 + iOffsY, 117, 406 + iOffsY);
									}
									e.Graphics.DrawLine(penArrow, 82, 403 + iOffsY, 116, 403 + iOffsY);

									e.Graphics.DrawLine(penArrow, 83, 402 + iOffsY, 88, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 85, 401 + iOffsY, 88, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 87, 400 + iOffsY, 88, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 83, 404 + iOffsY, 88, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 85, 405 + iOffsY, 88, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 87, 406 + iOffsY, 88, 406 + iOffsY);

									e.Graphics.DrawLine(penArrow, 110, 402 + iOffsY, 115, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 110, 401 + iOffsY, 113, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 110, 400 + iOffsY, 111, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 110, 404 + iOffsY, 115, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 110, 405 + iOffsY, 113, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 110, 406 + iOffsY, 111, 406 + iOffsY);
								}
								else {
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 63, 438 + iOffsY, 63, 400 + iOffsY);
										e.Graphics.DrawLine(penArrow, 137, 438 + iOffsY, 137, 400 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 63, 368 + iOffsY, 63, 406 + iOffsY);
										e.Graphics.DrawLine(penArrow, 137, 368 + iOffsY, 137, 406 + iOffsY);
									}
									e.Graphics.DrawLine(penArrow, 64, 403 + iOffsY, 136, 403 + iOffsY);

									e.Graphics.DrawLine(penArrow, 65, 402 + iOffsY, 70, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 67, 401 + iOffsY, 70, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 69, 400 + iOffsY, 70, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 65, 404 + iOffsY, 70, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 67, 405 + iOffsY, 70, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 69, 406 + iOffsY, 70, 406 + iOffsY);

									e.Graphics.DrawLine(penArrow, 130, 402 + iOffsY, 135, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 130, 401 + iOffsY, 133, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 130, 400 + iOffsY, 131, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 130, 404 + iOffsY, 135, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 130, 405 + iOffsY, 133, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 130, 406 + iOffsY, 131, 406 + iOffsY);
								}
							}
							else {
								// Type 9 arrows use the same 397 px lift and downward-hanging
								// extension lines when mirrored.
								iOffsY = 0;
								if (bActivMirr) {
									iOffsY = -397;
								}
								if (!bInvDiam) {
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 71, 426 + iOffsY, 71, 400 + iOffsY);
										e.Graphics.DrawLine(penArrow, 128, 427 + iOffsY, 128, 400 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 71, 379 + iOffsY, 71, 406 + iOffsY);
										e.Graphics.DrawLine(penArrow, 128, 379 + iOffsY, 128, 406 + iOffsY);
									}

									e.Graphics.DrawLine(penArrow, 72, 403 + iOffsY, 127, 403 + iOffsY);

									e.Graphics.DrawLine(penArrow, 73, 402 + iOffsY, 78, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 75, 401 + iOffsY, 78, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 77, 400 + iOffsY, 78, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 73, 404 + iOffsY, 78, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 75, 405 + iOffsY, 78, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 77, 406 + iOffsY, 78, 406 + iOffsY);


									e.Graphics.DrawLine(penArrow, 121, 402 + iOffsY, 126, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 121, 401 + iOffsY, 124, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 121, 400 + iOffsY, 122, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 121, 404 + iOffsY, 126, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 121, 405 + iOffsY, 124, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 121, 406 + iOffsY, 122, 406 + iOffsY);
								}
								else {
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 60, 438 + iOffsY, 60, 400 + iOffsY);
										e.Graphics.DrawLine(penArrow, 139, 438 + iOffsY, 139, 400 + iOffsY);
									}
									else {
										// Unmirrored inverted-diameter arrows keep the split
										// extension lines of the mill layout, with gaps between
										// the two segments on each side.
										e.Graphics.DrawLine(penArrow, 60, 368 + iOffsY, 60, 375 + iOffsY);
										e.Graphics.DrawLine(penArrow, 139, 368 + iOffsY, 139, 372 + iOffsY);
										e.Graphics.DrawLine(penArrow, 60, 379 + iOffsY, 60, 406 + iOffsY);
										e.Graphics.DrawLine(penArrow, 139, 381 + iOffsY, 139, 406 + iOffsY);
									}
									e.Graphics.DrawLine(penArrow, 61, 403 + iOffsY, 138, 403 + iOffsY);

									e.Graphics.DrawLine(penArrow, 62, 402 + iOffsY, 67, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 64, 401 + iOffsY, 67, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 66, 400 + iOffsY, 67, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 62, 404 + iOffsY, 67, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 64, 405 + iOffsY, 67, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 66, 406 + iOffsY, 67, 406 + iOffsY);


									e.Graphics.DrawLine(penArrow, 132, 402 + iOffsY, 137, 402 + iOffsY);
									e.Graphics.DrawLine(penArrow, 132, 401 + iOffsY, 135, 401 + iOffsY);
									e.Graphics.DrawLine(penArrow, 132, 400 + iOffsY, 133, 400 + iOffsY);

									e.Graphics.DrawLine(penArrow, 132, 404 + iOffsY, 137, 404 + iOffsY);
									e.Graphics.DrawLine(penArrow, 132, 405 + iOffsY, 135, 405 + iOffsY);
									e.Graphics.DrawLine(penArrow, 132, 406 + iOffsY, 133, 406 + iOffsY);
								}
							}
						}

						// D uses colorDraw[1] here. Mirroring lifts it 374 px by default, for
						// example to (92, 8).
						brushDraw.Color = colorDraw[1];
						if (bActivMirr)
							iOffsY = -374;
						else
							iOffsY = 0;
						// Type 5 with both inversions uses x = 52 and y = 309, or 77 when
						// mirrored. Inverted diameter alone keeps the default lift, and neither
						// inversion gives (122, 272) or (122, 112).
						if (iIndexType == 5 && bInvDiam) {
							if (bInvTaper) {
								iOffsX = -40;
								if (bActivMirr)
									iOffsY = -305;
								else
									iOffsY = -73;
							}
							else {
								iOffsX = 0;
							}
						}
						else if (iIndexType == 5 && !bInvDiam && !bInvTaper) {
							iOffsX = 30;
							if(bActivMirr)
								iOffsY = -270;
							else
								iOffsY = -110;
						}
						else {
							iOffsX = 0;
						}
						e.Graphics.DrawString("D", fontDraw, brushDraw, 92 + iOffsX, 382 + iOffsY);

						// Ds uses colorDraw[5] and drops from y = 40 to y = 330 under mirroring,
						// moving opposite to most labels.
						brushDraw.Color = colorDraw[5];
						iOffsY = 0;
						if (bActivMirr)
							iOffsY = 290;
						e.Graphics.DrawString("Ds", fontDraw, brushDraw, 130, 40 + iOffsY);

						// r uses colorDraw[7]. Mirroring lifts it to y = 4 with the same x shifts
						// as mill mode.
						if (iIndexType == 1 || iIndexType == 5 || iIndexType == 6 || iIndexType == 9 || iIndexType == 11) {
							iOffsY = 0;
							if(bActivMirr)
								iOffsY = -378;
							iOffsX = 0;
							if (iIndexType == 6 || iIndexType == 11)
								iOffsX = 35;
							else if (iIndexType == 9)
								iOffsX = 25;
							else if (iIndexType == 5 && bInvTaper)
								iOffsX = 20;
							brushDraw.Color = colorDraw[7];
							e.Graphics.DrawString("r", fontDraw, brushDraw, 145 + iOffsX, 382 + iOffsY);
						}

						// A uses colorDraw[4]. Types 3 and 4 are not given a y offset when
						// unmirrored and keep the 0 set for Ds, so they draw at (60, 320).
						if (iIndexType == 3 || iIndexType == 4 || iIndexType == 5 || iIndexType == 10) {
							iOffsX = 0;
							if(bActivMirr)
								iOffsY = -246;
							String	sTotal = "A";
							// The type 5 signed texts use lifts of 25/-283 for an inverted taper
							// and -75/-178 otherwise. Type 10 uses 37/-285.
							if (iIndexType == 5) {
								sTotal += "+/-";
								if (bInvTaper) {
									sTotal = "-/+ A";
									iOffsX = 78;
									iOffsY = 25;
									if(bActivMirr)
										iOffsY = -283;
								}
								else {
									sTotal = "+/- A";
									iOffsX = 65;
									iOffsY = -75;
									if(bActivMirr)
										iOffsY = -178;
								}
							} else if(iIndexType == 10) {
								iOffsX = 97;
								iOffsY = 37;
								if(bActivMirr)
									iOffsY = -285;
							}
							brushDraw.Color = colorDraw[4];
							e.Graphics.DrawString(sTotal, fontDraw, brushDraw, 60 + iOffsX, 320 + iOffsY);
						}
					}
					else {
						// Here the raw combo index picks a lathe tool kind: 1 cutter, 2 or 3
						// holder and bore, 4 dove groove. Any other index draws nothing in this
						// branch.
						iIndexType = comboTypeT.SelectedIndex;
						if (iIndexType == 1) {		// cutter
							iIndexType = comboSubtype.SelectedIndex;
							// No selection (-1) and subtype 9 get no labels.
							if (iIndexType >= 0 && iIndexType != 9) {
								int iOffsX = 0, iOffsY = 0;
								// These subtypes place A 5 px right or 78 px left of x = 128, the
								// far-left choice when exactly one mirror flag is set. The y is
								// 256 unmirrored or 101 mirrored after the +15 - 3 adjustment.
								if(iIndexType == 0 || iIndexType == 2 || iIndexType == 12 || iIndexType == 13 || iIndexType == 14 || iIndexType == 18 || iIndexType == 24) {		// all tooltype that must move the A
									if(bActivMirr) {
										if(lMirrorImage)
											iOffsX = 5;
										else
											iOffsX = -78;
										iOffsY =  -187;
									}
									else {
										if(lMirrorImage)
											iOffsX = -78;
										else
											iOffsX = 5;
										iOffsY = -32;
									}
								} else if(iIndexType == 3 || iIndexType == 10 || iIndexType == 11 || iIndexType == 16) {						// Diameter of end mill
									if (bActivMirr) {
										if(!lMirrorImage)
											iOffsX = -73;
										iOffsY = -204;
									} else {
										if(lMirrorImage)
											iOffsX = -73;
										iOffsY = -14;
									}
								} else if(iIndexType == 25) {
									iOffsX = -36;
									if (bActivMirr) {
										iOffsY = -250;
									}
									else {
										iOffsY = 30;
									}
								} else {										// other
									// Other subtypes use -100, which fails the > -90 test below,
									// so A is not drawn for them.
									iOffsX = -100;
								}
								brushDraw.Color = colorDraw[4];
								if(iOffsX > -90)
									e.Graphics.DrawString("A", fontDraw, brushDraw, 128 + iOffsX, 288 + iOffsY + 15 - 3);		// cutting height

								// B's default offsets are -14 and -20, with 38 more to the left
								// when exactly one mirror flag is set. Subtypes that match no
								// group below keep these.
								iOffsX = -14;
								iOffsY = -20;
								if (bActivMirr) {
									iOffsY = -323;
									if(!lMirrorImage)
										iOffsX += -38;
								}
								else {
									if(lMirrorImage)
										iOffsX += -38;
								}
								// Each group sets x and y for B directly. The x choice usually
								// swaps when exactly one mirror flag is set. For example, subtypes
								// 1 and 23 with neither flag give B at (84, 365).
								if (iIndexType == 1 || iIndexType == 23) {			// end mill, conical end mill
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = -40;
										else
											iOffsX = -25;
										iOffsY = -348;
									}
									else {
										if(lMirrorImage)
											iOffsX = -25;
										else
											iOffsX = -40;
										iOffsY = 0;
									}
								} else if(iIndexType == 4 || iIndexType == 22) {	// angle cutter
									if (bActivMirr) {
										iOffsY = -335;
										if(lMirrorImage)
											iOffsX = -32;
										else
											iOffsX = -37;
									}
									else {
										iOffsY = -12;
										if(lMirrorImage)
											iOffsX = -37;
										else
											iOffsX = -32;
									}
								} else if(iIndexType == 17) {	// angle cutter
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = -21;
										else
											iOffsX = -42;
										iOffsY = -328;
									}
									else {
										if(lMirrorImage)
											iOffsX = -42;
										else
											iOffsX = -21;
										iOffsY = -15;
									}
								} else if(iIndexType == 5 || iIndexType == 20) {	// ball cutter
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = -62;
										else
											iOffsX = 0;
										iOffsY = -335;
									}
									else {
										if(lMirrorImage)
											iOffsX = 0;
										else
											iOffsX = -62;
										iOffsY = -10;
									}
								} else if(iIndexType == 6 || iIndexType == 21) {	// ball cutter rev
									if (bActivMirr) {
										iOffsX = -34;
										iOffsY = -348;
										if(!lMirrorImage)
											iOffsX += 3;
									}
									else {
										iOffsX = -34;
										iOffsY = 0;
										if(lMirrorImage)
											iOffsX += 3;
									}
								} else if(iIndexType == 7 || iIndexType == 15) {	// thread cutter
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = -55;
										else
											iOffsX = -7;
										iOffsY = -335;
									}
									else {
										if(lMirrorImage)
											iOffsX = -7;
										else
											iOffsX = -55;
										iOffsY = -10;
									}
								} else if(iIndexType == 8 || iIndexType == 19) {	// thread cutter
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = -55;
										else
											iOffsX = -7;
										iOffsY = -340;
									}
									else {
										if(lMirrorImage)
											iOffsX = -7;
										else
											iOffsX = -55;
										iOffsY = -6;
									}
								} else if(iIndexType == 25) {	// cylinder mill
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = -18;
										else
											iOffsX = -46;
										iOffsY = -350;
									}
									else {
										if(lMirrorImage)
											iOffsX = -46;
										else
											iOffsX = -18;
										iOffsY = 2;
									}
								}
								brushDraw.Color = colorDraw[2];
								e.Graphics.DrawString("B", fontDraw, brushDraw, 124 + iOffsX, 350 + iOffsY + 15);					// length ball

								// Subtypes 6 and 21 append "= 2*r" 30 px right of B, in the same
								// colour, instead of drawing a separate r later.
								switch(iIndexType) {
								case 6:
								case 21:
									e.Graphics.DrawString("= 2*r", fontDraw, brushDraw, 154 + iOffsX, 350 + iOffsY + 15);		// = 2 * r
									break;
								}
								// C is drawn only for subtypes 3, 10, 11, 16 and 17, at x = 46 or
								// 136 depending on whether exactly one mirror flag is set. Subtype
								// 17 uses x = 42 or 142 and its own heights.
								switch(iIndexType) {
								case 3:
								case 10:
								case 11:
								case 16:
								case 17:
									if (bActivMirr) {
										if(lMirrorImage)
											iOffsX = 0;
										else
											iOffsX = 90;
										iOffsY = -238;
									}
									else {
										if(lMirrorImage)
											iOffsX = 90;
										else
											iOffsX = 0;
										iOffsY = 2;
									}
									if (iIndexType == 17) {
										if (bActivMirr) {
											if(lMirrorImage)
												iOffsX = -4;
											else
												iOffsX = 96;
											iOffsY = -264;
										}
										else {
											if(lMirrorImage)
												iOffsX = 96;
											else
												iOffsX = -4;
											iOffsY = 30;
										}
									}
									brushDraw.Color = colorDraw[3];
									e.Graphics.DrawString("C", fontDraw, brushDraw, 46 + iOffsX, 295 + iOffsY + 15 - 2);	// λ
									break;
								}

								// κ uses colorDraw[8]. It moves 70 px right when exactly one
								// mirror flag is set and 286 px up under mirroring.
								iOffsX = 0;
								iOffsY = 0;
								brushDraw.Color = colorDraw[8];
								if(lMirrorImage)
									iOffsX = 70;
								if (bActivMirr) {
									iOffsY = -286;
									if(lMirrorImage)
										iOffsX = 0;
									else
										iOffsX = 70;
								}
								switch(iIndexType) {
								case 0:
								case 2:
								case 12:
								case 13:
								case 14:
								case 18:
								case 24:	// all tooltype that must move the A
									e.Graphics.DrawString("κ", fontDraw, brushDraw, 56 + iOffsX, 318 + iOffsY + 15);		// Radius on corner
									break;
								// Subtypes outside the listed group draw κ with an angle arrow
								// only when colorDraw[8] is not black, and then set bneedRefrPict.
								// Subtypes without an angle drawing below still set the flag.
								default:
									if(colorDraw[8] != SD.Color.Black) {
										bneedRefrPict = true;
										switch (iIndexType) {
										// For these subtypes κ goes to x = 120 when exactly one
										// mirror flag is set and x = 70 otherwise. One of four
										// arrow drawings follows: a base line, a 90-degree arc,
										// and arrowheads built from short strokes.
										case 3:
										case 10:
										case 11:
										case 16:
											if (bActivMirr) {
												iOffsY = -268;
												if (!lMirrorImage)
													iOffsX = 50;
											}
											else {
												if (lMirrorImage)
													iOffsX = 50;
											}
											e.Graphics.DrawString("κ", fontDraw, brushDraw, 70 + iOffsX, 324 + iOffsY);		// at 2D
											if (bActivMirr) {
												if (!lMirrorImage) {
													e.Graphics.DrawLine(penArrow, 120, 313 + iOffsY, 170, 313 + iOffsY);
													// DrawArc angles are in degrees measured clockwise
													// from the positive x axis, so this arc covers 10 to
													// 100 degrees of its 110x90 box. The arrowhead
													// strokes nearby use absolute coordinates near the
													// top of the picture.
													e.Graphics.DrawArc(penArrow, 60, -9, 110, 90, 10, 90);

													e.Graphics.DrawLine(penArrow, 110, 80, 115, 80);
													e.Graphics.DrawLine(penArrow, 112, 79, 115, 79);
													e.Graphics.DrawLine(penArrow, 114, 78, 115, 78);

													e.Graphics.DrawLine(penArrow, 110, 82, 115, 82);
													e.Graphics.DrawLine(penArrow, 112, 83, 115, 83);
													e.Graphics.DrawLine(penArrow, 114, 84, 115, 84);

													e.Graphics.DrawLine(penArrow, 169, 53, 169, 49);
													e.Graphics.DrawLine(penArrow, 168, 52, 168, 50);
													e.Graphics.DrawLine(penArrow, 164, 51, 167, 48);
													e.Graphics.DrawLine(penArrow, 165, 51, 167, 49);
												}
												else {
													e.Graphics.DrawLine(penArrow, 30, 312 + iOffsY, 80, 312 + iOffsY);
													e.Graphics.DrawArc(penArrow, 30, 258 + iOffsY, 110, 90, 80, 90);

													e.Graphics.DrawLine(penArrow, 85, 79, 90, 79);
													e.Graphics.DrawLine(penArrow, 85, 78, 88, 78);
													e.Graphics.DrawLine(penArrow, 85, 77, 86, 77);

													e.Graphics.DrawLine(penArrow, 85, 81, 90, 81);
													e.Graphics.DrawLine(penArrow, 85, 82, 88, 82);
													e.Graphics.DrawLine(penArrow, 85, 83, 86, 83);

													e.Graphics.DrawLine(penArrow, 30, 50, 30, 49);
													e.Graphics.DrawLine(penArrow, 31, 50, 31, 47);
													e.Graphics.DrawLine(penArrow, 31, 49, 32, 49);
													e.Graphics.DrawLine(penArrow, 35, 49, 33, 47);
													e.Graphics.DrawLine(penArrow, 34, 49, 33, 48);
												}
											}
											else if (lMirrorImage) {
												e.Graphics.DrawLine(penArrow, 120, 355 + iOffsY, 170, 355 + iOffsY);				// line under angle
												e.Graphics.DrawArc(penArrow, 60, 320, 110, 90, 260, 90);									// arrow

												e.Graphics.DrawLine(penArrow, 110, 319, 115, 319);										// lines for the arrowhead
												e.Graphics.DrawLine(penArrow, 112, 318, 115, 318);
												e.Graphics.DrawLine(penArrow, 114, 317, 115, 317);

												e.Graphics.DrawLine(penArrow, 110, 321, 115, 321);
												e.Graphics.DrawLine(penArrow, 112, 322, 115, 322);
												e.Graphics.DrawLine(penArrow, 114, 323, 115, 323);

												e.Graphics.DrawLine(penArrow, 169, 352, 169, 348);										// line behind angle
												e.Graphics.DrawLine(penArrow, 168, 351, 168, 349);
												e.Graphics.DrawLine(penArrow, 164, 350, 167, 353);
												e.Graphics.DrawLine(penArrow, 165, 350, 167, 352);
											}
											else {
												e.Graphics.DrawLine(penArrow, 30, 355 + iOffsY, 80, 355 + iOffsY);				// line under angle
												e.Graphics.DrawArc(penArrow, 30, 320, 110, 90, 190, 90);								// arrow

												e.Graphics.DrawLine(penArrow, 85, 319, 90, 319);										// lines for the arrowhead
												e.Graphics.DrawLine(penArrow, 85, 318, 88, 318);
												e.Graphics.DrawLine(penArrow, 85, 317, 86, 317);

												e.Graphics.DrawLine(penArrow, 85, 321, 90, 321);
												e.Graphics.DrawLine(penArrow, 85, 322, 88, 322);
												e.Graphics.DrawLine(penArrow, 85, 323, 86, 323);

												e.Graphics.DrawLine(penArrow, 31, 352, 31, 348);										// line behind angle
												e.Graphics.DrawLine(penArrow, 32, 351, 32, 349);
												e.Graphics.DrawLine(penArrow, 36, 350, 33, 353);
												e.Graphics.DrawLine(penArrow, 35, 350, 33, 352);
											}
											break;
										}
										// Angle cutters 4 and 22 place κ at x = 140 or 40 on the
										// same single-flag rule, with a 65-degree arc in a 70x70
										// box.
										if (iIndexType == 4 || iIndexType == 22) {
											if (bActivMirr) {
												iOffsY = -290;
												if (!lMirrorImage)
													iOffsX = 100;
											}
											else {
												if (lMirrorImage)
													iOffsX = 100;
											}
											e.Graphics.DrawString("κ", fontDraw, brushDraw, 40 + iOffsX, 335 + iOffsY);		// at 2D
											if (bActivMirr) {
												if (!lMirrorImage) {
													e.Graphics.DrawLine(penArrow, 127, 330 + iOffsY, 173, 330 + iOffsY);
													e.Graphics.DrawArc(penArrow, 100, 5, 70, 70, 2, 65);

													e.Graphics.DrawLine(penArrow, 150, 73, 154, 73);
													e.Graphics.DrawLine(penArrow, 152, 72, 153, 72);

													e.Graphics.DrawLine(penArrow, 149, 68, 149, 73);
													e.Graphics.DrawLine(penArrow, 150, 69, 150, 71);
													e.Graphics.DrawLine(penArrow, 151, 70, 151, 72);

													e.Graphics.DrawLine(penArrow, 166, 45, 169, 42);
													e.Graphics.DrawLine(penArrow, 167, 45, 169, 43);
													e.Graphics.DrawLine(penArrow, 168, 45, 169, 44);

													e.Graphics.DrawLine(penArrow, 170, 45, 171, 45);
													e.Graphics.DrawLine(penArrow, 170, 46, 171, 46);
													e.Graphics.DrawLine(penArrow, 171, 43, 172, 47);
												}
												else {
													e.Graphics.DrawLine(penArrow, 27, 331 + iOffsY, 72, 331 + iOffsY);			// line under angle
													e.Graphics.DrawArc(penArrow, 30, 6, 70, 70, 113, 65);						// arrow

													e.Graphics.DrawLine(penArrow, 45, 73, 50, 73);								// lines for arrowhead
													e.Graphics.DrawLine(penArrow, 47, 72, 48, 72);

													e.Graphics.DrawLine(penArrow, 45, 73, 50, 68);
													e.Graphics.DrawLine(penArrow, 49, 69, 49, 71);
													e.Graphics.DrawLine(penArrow, 50, 68, 50, 71);

													e.Graphics.DrawLine(penArrow, 34, 47, 31, 44);
													e.Graphics.DrawLine(penArrow, 33, 47, 31, 45);
													e.Graphics.DrawLine(penArrow, 32, 47, 31, 46);

													e.Graphics.DrawLine(penArrow, 30, 47, 29, 47);
													e.Graphics.DrawLine(penArrow, 30, 48, 29, 48);
													e.Graphics.DrawLine(penArrow, 29, 45, 28, 49);
												}
											}
											else if (lMirrorImage) {
												e.Graphics.DrawLine(penArrow, 127, 359 + iOffsY, 173, 359 + iOffsY);
												e.Graphics.DrawArc(penArrow, 100, 325, 70, 70, 292, 65);

												e.Graphics.DrawLine(penArrow, 150, 327, 154, 327);
												e.Graphics.DrawLine(penArrow, 152, 328, 153, 328);

												e.Graphics.DrawLine(penArrow, 149, 332, 149, 327);
												e.Graphics.DrawLine(penArrow, 150, 331, 150, 329);
												e.Graphics.DrawLine(penArrow, 151, 330, 151, 328);

												e.Graphics.DrawLine(penArrow, 166, 354, 169, 357);
												e.Graphics.DrawLine(penArrow, 167, 354, 169, 356);
												e.Graphics.DrawLine(penArrow, 168, 354, 169, 355);

												e.Graphics.DrawLine(penArrow, 170, 354, 171, 354);
												e.Graphics.DrawLine(penArrow, 170, 353, 171, 353);
												e.Graphics.DrawLine(penArrow, 171, 356, 172, 352);
											}
											else {
												e.Graphics.DrawLine(penArrow, 27, 359 + iOffsY, 73, 359 + iOffsY);			// line under angle
												e.Graphics.DrawArc(penArrow, 30, 325, 70, 70, 183, 64);						// arrow

												e.Graphics.DrawLine(penArrow, 45, 327, 50, 327);								// lines for arrowhead
												e.Graphics.DrawLine(penArrow, 50, 328, 46, 328);
												e.Graphics.DrawLine(penArrow, 48, 329, 47, 329);

												e.Graphics.DrawLine(penArrow, 50, 332, 50, 330);
												e.Graphics.DrawLine(penArrow, 49, 331, 49, 329);

												e.Graphics.DrawLine(penArrow, 34, 354, 31, 357);
												e.Graphics.DrawLine(penArrow, 33, 354, 31, 356);
												e.Graphics.DrawLine(penArrow, 32, 354, 31, 355);

												e.Graphics.DrawLine(penArrow, 30, 354, 29, 354);
												e.Graphics.DrawLine(penArrow, 30, 353, 29, 353);
												e.Graphics.DrawLine(penArrow, 29, 356, 28, 352);
											}
										}
									}
									break;
								}

								// r is drawn for every cutter subtype except 6 and 21. By default
								// it sits at x = 30, or 156 when exactly one mirror flag is set,
								// and at y = 367, or 17 under mirroring.
								switch (iIndexType) {
								case 6:	// ball cutter rev
								case 21:
									break;
								default:
									iOffsY = 0;
									if (bActivMirr) {
										iOffsY = -350;
										if (lMirrorImage)
											iOffsX = 0;
										else
											iOffsX = 126;
									}
									else if(lMirrorImage)
										iOffsX = 126;
									else
										iOffsX = 0;

									// Subtypes 1 and 23, and 25 and 30, push r a few pixels
									// further out on the same single-flag rule.
									if (iIndexType == 1 || iIndexType == 23) {
										if (bActivMirr) {
											if (lMirrorImage)
												iOffsX = -8;
											else
												iOffsX = 134;
										}
										else if(lMirrorImage)
											iOffsX = 134;
										else
											iOffsX = -8;
									}
									if (iIndexType == 25 || iIndexType == 30) {
										if (bActivMirr) {
											if (lMirrorImage)
												iOffsX = -9;
											else
												iOffsX = 138;
										}
										else if(lMirrorImage)
											iOffsX = 138;
										else
											iOffsX = -9;
									}
									// Subtype 17 moves r to x = 52 or 132 and changes its height.
									if (iIndexType == 17) {
										if (bActivMirr) {
											if(lMirrorImage)
												iOffsX = 22;
											else
												iOffsX = 102;
											iOffsY = -360;
										}
										else {
											if(lMirrorImage)
												iOffsX = 102;
											else
												iOffsX = 22;
											iOffsY = 8;
										}
									}
									// These subtypes use the opposite side: 108 when the flags
									// match and 20 when exactly one is set. For example, subtype 5
									// with neither flag puts r at (138, 367).
									switch (iIndexType) {
									case 5:
									case 7:
									case 8:
									case 15:
									case 19:
									case 20:
										if (bActivMirr) {
											if (lMirrorImage)
												iOffsX = 108;
											else
												iOffsX = 20;
										}
										else if(lMirrorImage)
											iOffsX = 20;
										else
											iOffsX = 108;
										break;
									}
									brushDraw.Color = colorDraw[1];
									e.Graphics.DrawString("r", fontDraw, brushDraw, 30 + iOffsX, 352 + iOffsY + 15);				// radius at 2D_1
									break;
								}
							}
						}
						else if(iIndexType == 2 || iIndexType == 3) {		// holder and bore
							iIndexType = comboSubtype.SelectedIndex;
							int	iOffsX = 0, iOffsY = 0;
							brushDraw.Color = colorDraw[6];
							if(bActivMirr) {
								iOffsY = -220;
								if (!lMirrorImage)
									iOffsX = 142;
							}
							else {
								if(lMirrorImage)
									iOffsX = 142;
							}
							e.Graphics.DrawString("A", fontDraw, brushDraw, 10 + iOffsX, 288 + iOffsY + 15 - 4);			// cutting height

							iOffsX = 0;
							iOffsY = 0;
							// B shifts by subtype. Subtypes 1 and up move 10 right, and subtype 2
							// moves 6 more; with a single mirror flag the moves are 11 and 9 to
							// the left. Subtype 2 with neither flag therefore draws at (108, 365).
							if (bActivMirr) {
								iOffsY = -348;
								if (!lMirrorImage) {
									if(iIndexType >= 1)
										iOffsX = -11;
									if(iIndexType == 2)
										iOffsX += -9;
								} else {
									if(iIndexType >= 1)
										iOffsX = 10;
									if(iIndexType == 2)
										iOffsX += 6;
								}
							}
							else {
								if(lMirrorImage) {
									if(iIndexType >= 1)
										iOffsX = -11;
									if(iIndexType == 2)
										iOffsX += -9;
								} else {
									if(iIndexType >= 1)
										iOffsX = 10;
									if(iIndexType == 2)
										iOffsX += 6;
								}
							}
							brushDraw.Color = colorDraw[2];
							e.Graphics.DrawString("B", fontDraw, brushDraw, 92 + iOffsX, 350 + iOffsY + 15);				// length ball

							iOffsX = 0;
							iOffsY = 0;
							brushDraw.Color = colorDraw[3];
							// C is at x = 47, or 118 for subtypes 1 and up and 121 for subtype 0
							// when exactly one mirror flag is set. Mirroring lifts it 270 px.
							if (bActivMirr) {					//λ
								iOffsY = -270;
								if (!lMirrorImage) {
									if (iIndexType >= 1)
										iOffsX = 71;
									else
										iOffsX = 74;
								}
							} else {
								if (lMirrorImage) {
									if (iIndexType >= 1)
										iOffsX = 71;
									else
										iOffsX = 74;
								}
							}
							e.Graphics.DrawString("C", fontDraw, brushDraw, 47 + iOffsX, 312 + iOffsY + 15 - 2);	// λ

							// D keeps C's iOffsX only when the flags match, where it is 0. With a
							// single flag it overwrites it with -18. The y stays 0 unless
							// direction-mirrored, giving 226 or 156 after the +10.
							brushDraw.Color = colorDraw[7];
							if (bActivMirr) {
								iOffsY = -70;
								if (!lMirrorImage) {
									iOffsX = -18;
								}
							} else if (lMirrorImage) {
								iOffsX = -18;
							}
							e.Graphics.DrawString("D", fontDraw, brushDraw, 100 + iOffsX, 216 + iOffsY + 15 - 5);

							// E appears only for subtypes 1, 2 and 4. Subtype 1 sits at x = 115 or
							// 45, and subtypes 2 and 4 have their own x and y offsets.
							if (iIndexType == 1 || iIndexType == 2 || iIndexType == 4) {
								iOffsX = 0;
								iOffsY = 0;
								if (bActivMirr) {
									iOffsY = -245;
									if (!lMirrorImage) {
										iOffsX = -70;
									}
								} else if (lMirrorImage) {
									iOffsX = -70;
								}

								// Subtypes 2 and 4 ignore the generic y and use 27/-276 or
								// 25/-274, which places E near the bottom (y = 342) or the top (y
								// = 39).
								if(iIndexType != 1) {
									iOffsY = -276;
									if(!bActivMirr)
										iOffsY = 27;
									if(iIndexType > 2) {
										if (bActivMirr) {
											if(lMirrorImage)
												iOffsX = 45;
											else
												iOffsX = -90;
											iOffsY = -274;
										}
										else {
											if(lMirrorImage)
												iOffsX = -90;
											else
												iOffsX = 45;
											iOffsY = 25;
										}
									} else {
										if(bActivMirr) {
											if(lMirrorImage)
												iOffsX = 48;
											else
												iOffsX = -94;
										} else {
											if(lMirrorImage)
												iOffsX = -94;
											else
												iOffsX = 48;
										}
									}
								}
								brushDraw.Color = colorDraw[4];
								e.Graphics.DrawString("E", fontDraw, brushDraw, 115 + iOffsX, 300 + iOffsY + 15);		// 2*r
							}

							// r sits at x = 34 with no adjustments. When exactly one mirror flag
							// is set it moves right by 93 for subtypes 1 and 2 or by 113 for
							// others; otherwise subtypes 1 and 2 add 20. Mirroring lifts it to y =
							// 14.
							iOffsX = 0;
							iOffsY = 0;
							if (bActivMirr) {
								iOffsY = -353;
								if (!lMirrorImage) {
									if(iIndexType == 1 || iIndexType == 2)
										iOffsX = 93;
									else
										iOffsX = 113;
								}
								else {
									if(iIndexType == 1)
										iOffsX += 20;
									if(iIndexType == 2)
										iOffsX += 20;
								}
							}
							else {
								if(lMirrorImage) {
									if(iIndexType == 1 || iIndexType == 2)
										iOffsX = 93;
									else
										iOffsX = 113;
								}
								else {
									if(iIndexType == 1)
										iOffsX += 20;
									if(iIndexType == 2)
										iOffsX += 20;
								}
							}
							brushDraw.Color = colorDraw[1];
							e.Graphics.DrawString("r", fontDraw, brushDraw, 40 + iOffsX - 6, 352 + iOffsY + 15);			// radius
						} else if(iIndexType == 4) {							// dove groove
							// bNeedIC is cleared first so the Ø mark appears only when the circle
							// below was drawn in this paint.
							bNeedIC = false;
							int	iOffsX = 0, iOffsY = 0;
							brushDraw.Color = colorDraw[2];
							// The diameter circle and Ø are drawn only when colorDraw[2] compares
							// equal to SD.Color.Red. Mirroring lifts them 181 px.
							if (brushDraw.Color == SD.Color.Red) {
								if (bActivMirr)
									iOffsY = -181;
								// With exactly one mirror flag set the 60x61 circle sits at x =
								// 88, otherwise at x = 51. Its diagonal runs opposite ways
								// depending on bActivMirr, and each end gets a corner arrowhead.
								if((lMirrorImage && !bActivMirr) || (bActivMirr && !lMirrorImage)) {
									e.Graphics.DrawEllipse(penArrow, 88, 260 + iOffsY, 60, 61);
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 140, 311 + iOffsY, 98, 269 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 98, 311 + iOffsY, 140, 269 + iOffsY);
									}
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 99, 271 + iOffsY, 104, 271 + iOffsY);
										e.Graphics.DrawLine(penArrow, 100, 271 + iOffsY, 100, 276 + iOffsY);

										e.Graphics.DrawLine(penArrow, 139, 309 + iOffsY, 134, 309 + iOffsY);
										e.Graphics.DrawLine(penArrow, 138, 305 + iOffsY, 138, 310 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 99, 309 + iOffsY, 104, 309 + iOffsY);
										e.Graphics.DrawLine(penArrow, 100, 310 + iOffsY, 100, 305 + iOffsY);

										e.Graphics.DrawLine(penArrow, 139, 271 + iOffsY, 134, 271 + iOffsY);
										e.Graphics.DrawLine(penArrow, 138, 270 + iOffsY, 138, 275 + iOffsY);
									}
									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 102, 272 + iOffsY, 103, 272 + iOffsY);
										e.Graphics.DrawLine(penArrow, 101, 273 + iOffsY, 101, 274 + iOffsY);

										e.Graphics.DrawLine(penArrow, 135, 308 + iOffsY, 136, 308 + iOffsY);
										e.Graphics.DrawLine(penArrow, 137, 307 + iOffsY, 137, 306 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 102, 308 + iOffsY, 103, 308 + iOffsY);
										e.Graphics.DrawLine(penArrow, 101, 307 + iOffsY, 101, 306 + iOffsY);

										e.Graphics.DrawLine(penArrow, 135, 272 + iOffsY, 136, 272 + iOffsY);
										e.Graphics.DrawLine(penArrow, 137, 273 + iOffsY, 137, 274 + iOffsY);
									}
								}
								else {
									e.Graphics.DrawEllipse(penArrow, 51, 260 + iOffsY, 60, 61);
									if (bActivMirr)
										e.Graphics.DrawLine(penArrow, 102, 269 + iOffsY, 60, 311 + iOffsY);
									else
										e.Graphics.DrawLine(penArrow, 60, 269 + iOffsY, 102, 311 + iOffsY);

									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 61, 309 + iOffsY, 66, 309 + iOffsY);
										e.Graphics.DrawLine(penArrow, 62, 310 + iOffsY, 62, 305 + iOffsY);

										e.Graphics.DrawLine(penArrow, 101, 271 + iOffsY, 96, 271 + iOffsY);
										e.Graphics.DrawLine(penArrow, 100, 270 + iOffsY, 100, 275 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 61, 271 + iOffsY, 66, 271 + iOffsY);
										e.Graphics.DrawLine(penArrow, 62, 270 + iOffsY, 62, 275 + iOffsY);

										e.Graphics.DrawLine(penArrow, 101, 309 + iOffsY, 96, 309 + iOffsY);
										e.Graphics.DrawLine(penArrow, 100, 310 + iOffsY, 100, 305 + iOffsY);
									}

									if (bActivMirr) {
										e.Graphics.DrawLine(penArrow, 64, 308 + iOffsY, 65, 308 + iOffsY);
										e.Graphics.DrawLine(penArrow, 63, 307 + iOffsY, 63, 306 + iOffsY);

										e.Graphics.DrawLine(penArrow, 97, 272 + iOffsY, 98, 272 + iOffsY);
										e.Graphics.DrawLine(penArrow, 99, 273 + iOffsY, 99, 274 + iOffsY);
									}
									else {
										e.Graphics.DrawLine(penArrow, 64, 272 + iOffsY, 65, 272 + iOffsY);
										e.Graphics.DrawLine(penArrow, 63, 273 + iOffsY, 63, 274 + iOffsY);

										e.Graphics.DrawLine(penArrow, 97, 308 + iOffsY, 98, 308 + iOffsY);
										e.Graphics.DrawLine(penArrow, 99, 306 + iOffsY, 99, 307 + iOffsY);
									}
								}
								bNeedIC = true;
							}

							// Ø is drawn in the same red brush, at x = 68 or 116 and y = 263, or
							// 121 under mirroring.
							if(bNeedIC) {
								if(bActivMirr) {
									iOffsY = -142;
									if (!lMirrorImage)
										iOffsX = 48;
								} else {
									if(lMirrorImage)
										iOffsX = 48;
								}
								e.Graphics.DrawString("Ø", fontDraw, brushDraw, 68 + iOffsX, 263 + iOffsY);
							}

							iOffsX = 0;
							iOffsY = 0;
							// A uses colorDraw[4] at x = 50, or 132 when exactly one mirror flag
							// is set, and at y = 292, or 90 under mirroring.
							brushDraw.Color = colorDraw[4];
							if(bActivMirr) {
								iOffsY = -202;
								if (lMirrorImage)
									iOffsX = 0;
								else
									iOffsX = 82;
							} else {
								if(lMirrorImage)
									iOffsX = 82;
								else
									iOffsX = 0;
							}
							e.Graphics.DrawString("A", fontDraw, brushDraw, 50 + iOffsX, 280 + iOffsY + 15 - 3);			// cutting height

							iOffsX = 0;
							iOffsY = 0;
							// C sits at x = 12 or 149 and y = 320 or 62, on the same flag rules.
							brushDraw.Color = colorDraw[3];
							if(bActivMirr) {
								iOffsY = -258;
								if (!lMirrorImage)
									iOffsX = 137;
							}
							else {
								if(lMirrorImage)
									iOffsX = 137;
							}
							e.Graphics.DrawString("C", fontDraw, brushDraw, 12 + iOffsX, 308 + iOffsY + 15 - 3);	// λ

							iOffsX = 0;
							iOffsY = 0;
							// The radius r sits at x = 38 or 150 and y = 353 or 10, on the same
							// flag rules.
							brushDraw.Color = colorDraw[1];
							if (bActivMirr) {
								iOffsY = -343;
								if (!lMirrorImage)
									iOffsX = 112;
							}
							else {
								if(lMirrorImage)
									iOffsX = 112;
							}
							e.Graphics.DrawString("r", fontDraw, brushDraw, 38 + iOffsX, 338 + iOffsY + 15);				// radius
						}
					}
				}
			}
		}
	}
}
