/*
 * Reads a DXF text file as pairs of a group-code line and a value line, and turns its drawing
 * entities into one flat list of GraphObject items, each passed through Transform with the
 * caller's TransformStruct. A single loop dispatches on the value of every code-0 pair. Each
 * entity case reads its own pairs until the next code 0 and leaves that pair's keyword in strCode,
 * so the loop dispatches it without reading again. Entities inside BLOCKS are stored per block and
 * copied out, scaled, rotated and moved, when an INSERT or DIMENSION refers to them; inserts
 * naming a block that is not yet defined are queued and expanded at a later ENDBLK. Header
 * variables fill verDxf, line-type records fill listLineType and per-kind counts fill
 * listElementsCt, while the fields fProgressPercent, bGetHasDxfBlocks and lastRealLayerIndex are
 * updated along the way.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Globalization;
using AlnoTo;
using static TelmeDor.CMath;

namespace TelmeDor
{
    public partial class DxfConverter
	{
		/// <summary>
		/// Returns the transformed objects of the entities section, plus copies of block contents
		/// placed by inserts and dimensions. LayerList supplies each entity's default color and Off
		/// state, and gains new entries for block layers and for polyline layers it lacks.
		/// listElementsCt is cleared and refilled with twelve counts only when the whole file is
		/// read. Any exception is swallowed, so a parse error returns the objects gathered up to
		/// that point. listLineType is created when null and otherwise emptied before the line
		/// types are added.
		/// </summary>
		public List<GraphObject> GetAllDataFromDxf(string filename, SortedList<string, LayerProperties> LayerList, TransformStruct TransStruct, ref List<int> listElementsCt, ref DxfVersion verDxf, ref List<DxfLineType> listLineType)
		{
			// Records how many layers the caller supplied before this read adds any of its own; it
			// stays -1 when no layer list is given.
			lastRealLayerIndex = -1;
			if (LayerList != null)
				lastRealLayerIndex = LayerList.Count;
			char decimalsep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
			// Result list; objects reach it only through Transform. Block contents stay out of it
			// until an insert or dimension in the entities section copies them in.
			List<GraphObject> list = new List<GraphObject>();
			// A list the caller passes in is emptied rather than replaced, so the caller's
			// reference to it stays the one that gets filled.
			if (listLineType == null) listLineType = new List<DxfLineType>();
			else listLineType.Clear();
			// Finished block definitions keyed by block name. Each value is the list of
			// untransformed objects read between BLOCK and ENDBLK, including copies of nested
			// blocks that were already expanded into it.
			SortedList<string, List<GraphObject>> BlockList = new SortedList<string, List<GraphObject>>();
			// Objects of the block currently being read. It is stored under sBlockName at ENDBLK
			// and then replaced by a new list rather than cleared, because BlockList keeps the old
			// list as the block's content.
			List<GraphObject> BlockObjectList = new List<GraphObject>();
			// Inserts found inside a block whose target block was not defined yet; each waits here
			// until an ENDBLK makes its target available, and leaves the list once expanded.
			List<GraphObject> InsertList = new List<GraphObject>();
			// Maps the name of a block that holds pending inserts to the names of the blocks those
			// inserts wait for. A key present here means that block is still incomplete, so ENDBLK
			// does not copy it into other blocks yet. Names are removed as their inserts get
			// expanded, and a key whose list becomes empty is dropped.
			SortedList<string, List<string>> InsertTextList = new SortedList<string, List<string>>();
			// Per-kind counters reported through listElementsCt at the end. In the entity cases
			// the counter rises before the layer Off and color checks, so hidden objects are
			// counted as well.
			int
				pointcount = 0, linecount = 0, circlecount = 0,
				splinecount = 0, totalsplinecount = 0, textcount = 0, polylinecount = 0,
				soliden_count=0, ellipsecount = 0, leadercount = 0, hatchcount = 0;
				
			// Declared outside the try so the finally block can close the file even when parsing
			// throws.
			StreamReader sr = null;
			try
			{
				// actualEncoding takes precedence when it is set; Config.EncodingDefault is only
				// the fallback for a null value.
				Encoding enc = Config.EncodingDefault;
				enc = actualEncoding;
				if (enc == null) enc = Config.EncodingDefault;
				// The third argument lets a byte order mark in the file override enc; 512 is the
				// size of the read buffer.
				sr = new StreamReader(filename, enc, true, 512);
				// Group code of the pair last read. A value of 0 means strCode holds a keyword
				// still waiting to be dispatched; starting at -1 forces the very first read.
				int iReadCode = -1;
				string strCode = "";
				// verDxf is reset so values from an earlier call do not survive when the header
				// lacks a variable; UnitMMInch defaults to true.
				verDxf.Version = "";
				verDxf.Codepage="";
				verDxf.UnitMMInch = true;
				int iReadVal=0;
				// sSectionType names the current section and decides whether parsed objects go to
				// the result or into a block; sBlockName is the block being read; sDxfVar is the
				// keyword of the current entity.
				string sSectionType = "", sBlockName="",sDxfVar="",sVersion="";
				// bIsBlock is true from the BLOCKS section name to its ENDSEC; while it is set,
				// every layer name read gets a "Block_" prefix.
				bool bUnitMM = true, bIsBlock=false;
				// Starts as BLOCK in V15X mode only. From the first dispatched keyword on, V15X
				// and later modes replace it with each keyword, so the block-name capture below
				// fires only while the current keyword is BLOCK; when verRead is below V15X it
				// stays empty and the capture never fires.
				if (verRead == DxfConverterVersion.V15X)
					sDxfVar = "BLOCK";
				// Each pass either reads one more pair or dispatches the keyword already waiting
				// in strCode.
				while (!sr.EndOfStream)
				{
					// Progress as a fraction from 0 to 1. The stream position runs ahead of the
					// parse by whatever the reader has buffered, so the value is approximate; a
					// zero length reports 0 instead of dividing.
					if (sr.BaseStream.Length>0)
						fProgressPercent = (float)sr.BaseStream.Position / (float)sr.BaseStream.Length;
					else
						fProgressPercent = 0;
					// A pair is read only when no keyword is pending. Entity cases end by reading
					// the next code-0 pair, and skipping the read here keeps that pair from being
					// lost. Pairs with nonzero codes read here are never dispatched, which is how
					// table records, block headers and unhandled entities are passed over until
					// the next code 0.
					if (iReadCode != 0)
					{
						// ReadCode takes the code line and ReadLine the value line that follows
						// it, so each such couple of calls advances exactly one pair.
						iReadCode = ReadCode(sr);
						strCode = sr.ReadLine();
						// Inside a block header the code 2 value is the block's name, which ENDBLK
						// later uses as the BlockList key.
						if (bIsBlock && sDxfVar == "BLOCK")
						{
							switch (iReadCode)
							{
								case 2:
									sBlockName = strCode;
									break;
								case 70:
									strCode = strCode.Replace(" ","");
									break;
								case 62:
									strCode = strCode.Replace(" ", "");
									break;
								case 330:
									strCode = strCode.Replace(" ", "");
									break;
							}
						}
					}

					// A code-0 pair carries the keyword that selects one of the cases below.
					if (iReadCode == 0)
					{
						// In V15X and later modes sDxfVar follows the keyword being dispatched.
						if (verRead >= DxfConverterVersion.V15X)
							sDxfVar = strCode;
					switch (strCode)
					{
						#region SECTION
						// Reads the pairs after SECTION until the next code 0. The section name is
						// taken only before any header variable appears. In the HEADER section the
						// whole variable list is consumed here, each code 9 choosing which
						// variable the following values belong to; for other sections the loop
						// stops at their first code-0 keyword, which is then dispatched by the
						// outer loop.
						case "SECTION":
							{
								// -1 until a code 9 appears; then 1, 2 or 3 for the three
								// variables handled and 0 for any other, so values of unhandled
								// variables fall through every case.
								int iHeaderVar = -1;
								do
								{
									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 1:
												if (iHeaderVar == 1)
												{
													// Known codes map to fixed labels. Other values
													// starting with AC are parsed as a number and, above
													// 1017, labelled with 2004 plus the amount above
													// 1018, so 1018 yields 2004 and 1021 yields 2007
													// after the label prefix. A value that fails to
													// parse leaves sVersion as it was.
													if (strCode == "AC1006")
														sVersion = "R10";
													else if (strCode == "AC1009")
														sVersion = "R11 and R12";
													else if (strCode == "AC1012")
														sVersion = "R13";
													else if (strCode == "AC1014")
														sVersion = "R14";
													else if (strCode == "AC1015")
														sVersion = "AutoCAD 2000";
													else
													{
														try
														{
															// The length test keeps Substring from throwing on
															// values shorter than two characters.
															if (strCode.Length > 2 && strCode.Substring(0, 2) == "AC")
															{
																strCode = strCode.Remove(0, 2);
																iReadVal = Convert.ToInt32(strCode);
																if (iReadVal > 1017)
																	sVersion = "AutoCAD " + (2004 + iReadVal - 1018);
															}
														}
														catch
														{
														}
													}
													// Assigned even when nothing matched, so an
													// unrecognised version leaves verDxf.Version empty
													// unless an earlier header value set sVersion.
													verDxf.Version = sVersion;
												}
												break;
											case 2:
												// Section names; BLOCKS also sets bIsBlock, which
												// ENDSEC clears again.
												if (iHeaderVar == -1)
												{
													switch (strCode)
													{
														case "HEADER":
															sSectionType = "Header";
															break;
														case "CLASSES":
															sSectionType = "Classes";
															break;
														case "TABLES":
															sSectionType = "Tables";
															break;
														case "BLOCKS":
															bIsBlock = true;
															sSectionType = "Blocks";
															break;
														case "ENTITIES":
															sSectionType = "Entities";
															break;
														case "OBJECTS":
															sSectionType = "Objects";
															break;
													}
												}
												break;
											case 3:
												// $DWGCODEPAGE value with spaces removed, stored as
												// text in verDxf.Codepage.
												if (iHeaderVar == 3)
												{
													try
													{
														strCode = strCode.Replace(" ", "");
														verDxf.Codepage = strCode;
													}
													catch
													{
													}
												}
												break;
											case 9:
												// A new header variable name resets iHeaderVar for
												// the values that follow it.
												switch (strCode)
												{
													case "$ACADVER":
														iHeaderVar = 1;
														break;
													case "$MEASUREMENT":
														iHeaderVar = 2;
														break;
													case "$DWGCODEPAGE":
														iHeaderVar = 3;
														break;
													default:
														iHeaderVar = 0;
														break;
												}
												break;
											case 70:
												// $MEASUREMENT value: 1 sets UnitMMInch true and any
												// other integer sets it false; a value that fails to
												// parse keeps the previous setting.
												if (iHeaderVar == 2)
												{
													try
													{
														iReadVal = Convert.ToInt32(strCode.Replace(" ", ""));
														bUnitMM = iReadVal == 1;
														verDxf.UnitMMInch = bUnitMM;
													}
													catch
													{
													}
												}
												break;
										}
									}
								} while (iReadCode > 0);
							}
							break;
						#endregion
						#region ENDSEC
						// Leaves the BLOCKS state and reads the next pair, normally a code 0 with
						// SECTION or EOF, which the next pass dispatches. sSectionType keeps its
						// value until the next SECTION.
						case "ENDSEC":
							bIsBlock = false;
							iReadCode = ReadCode(sr);
							strCode = sr.ReadLine();
							break;
						#endregion
						#region BLOCK
						// Starts a block definition: one pair is read and the name cleared. The
						// remaining header pairs, including the code 2 name, are read one at a
						// time at the top of the loop until the first entity's code 0.
						case "BLOCK":
							iReadCode = ReadCode(sr);
							strCode = sr.ReadLine();
							sBlockName = "";
							break;
						#endregion
						#region ENDBLK
						// Ends a block definition. The first definition of a name wins: an empty
						// list, an empty name or an already registered name leaves the collected
						// objects unregistered. The list is replaced afterwards so the next block
						// starts empty and the expansions below start from an empty list as well.
						case "ENDBLK":
							iReadCode = ReadCode(sr);
							strCode = sr.ReadLine();
							if (BlockObjectList.Count > 0 && sBlockName.Length > 0 && !BlockList.ContainsKey(sBlockName))
								BlockList.Add(sBlockName, BlockObjectList);
							BlockObjectList = new List<GraphObject>();
							// Expands queued inserts whose target block is now defined. The queue
							// is walked from the end so RemoveAt never shifts an entry not yet
							// visited. An insert is skipped while its target still appears as a
							// key in InsertTextList, because that target still waits for its own
							// inserts and copying it now would miss their objects.
							try
							{
								// Deferral exists only when the mode value is 2 or more; the count
								// tests skip the work when nothing is queued or nothing is defined
								// yet.
								if ((int)verRead >= 2 && InsertList.Count > 0 && BlockList.Count > 0)
								{
									for (int iInsertPos = InsertList.Count - 1; iInsertPos >= 0; iInsertPos--)
									{
										GraphObject oInsert = InsertList[iInsertPos];
										// Target still undefined: the insert stays queued for a
										// later ENDBLK.
										if (!BlockList.ContainsKey(oInsert.Text))
											continue;
										// Looks up the target name as a key of InsertTextList; a
										// hit means the target block is itself incomplete.
										int iTextSearch = -1;
										if (oInsert.Text.Length > 0)
											iTextSearch = InsertTextList.IndexOfKey(oInsert.Text);
										if (iTextSearch >= 0)
											continue;
										// The INSERT case stored the grid and scale in SplineDef:
										// FitNum rows, KnotNum columns, and KnotPoints holding X,
										// Y and Z scale, row spacing and column spacing at indexes
										// 0 to 4.
										int iRowCt = oInsert.SplineDef.FitNum;
										int iColCt = oInsert.SplineDef.KnotNum;
										double dScaleX = oInsert.SplineDef.KnotPoints[0];
										double dScaleY = oInsert.SplineDef.KnotPoints[1];
										double dScaleZ = oInsert.SplineDef.KnotPoints[2];
										double dRowSp = oInsert.SplineDef.KnotPoints[3];
										double dColSp = oInsert.SplineDef.KnotPoints[4];
										// Any rotation or non-unit scale on any axis selects the
										// full transform; otherwise only the grid offset and the
										// insertion point are applied.
										bool bRotate = oInsert.TextRotate != 0 || dScaleX != 1 || dScaleY != 1 || dScaleZ != 1;
										int iSearch = BlockList.IndexOfKey(oInsert.Text);
										// Every object of the target block is copied once per grid
										// cell, so a 2 by 3 array of a 10-object block yields 60
										// objects. Each cell works on a Clone, and the block's
										// stored objects are never changed here.
										foreach (GraphObject entItem in BlockList.Values[iSearch])
										{
											for (int iCol = 0; iCol < iColCt; iCol++)
											{
												for (int iRow = 0; iRow < iRowCt; iRow++)
												{
													GraphObject NewPoint = (GraphObject)entItem.Clone();
													if (!bRotate)
													{
														// Cell (0,0) needs no offset. Other cells move in X
														// by iRow times the column spacing and in Y by iCol
														// times the row spacing, as the variables are paired
														// here; with column spacing 5 and iRow 2 the X shift
														// is 10.
														if (iRow != 0 || iCol != 0)
														{
															NewPoint.StartPoint.X += (iRow * dColSp);
															NewPoint.StartPoint.Y += (iCol * dRowSp);
															NewPoint.EndPoint.X += (iRow * dColSp);
															NewPoint.EndPoint.Y += (iCol * dRowSp);
															NewPoint.CenterPoint.X += (iRow * dColSp);
															NewPoint.CenterPoint.Y += (iCol * dRowSp);
															// Fit points and spline points are held apart from
															// StartPoint, EndPoint and CenterPoint, so each list
															// is shifted too; curves would otherwise stay at the
															// block origin.
															if (NewPoint.SplineDef.FitPoints != null)
															{
																for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
																{
																	NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X + (iRow * dColSp), NewPoint.SplineDef.FitPoints[iFitCt].Y + (iCol * dRowSp), NewPoint.SplineDef.FitPoints[iFitCt].Z);
																}
															}
															if (NewPoint.SplinePoints != null)
															{
																for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
																{
																	NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX + (iRow * dColSp), NewPoint.SplinePoints[iSplPtCt].PointY + (iCol * dRowSp), NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
																}
															}
														}
													}
													// Full transform, in this order: scale about the
													// block origin, add the grid offset, rotate about
													// the origin by the insert angle in degrees, then
													// add the insertion point. A block point (1,0) with
													// X and Y scale 2, rotation 90 and insertion point
													// (10,10) becomes (2,0) after scaling, (0,2) after
													// rotation and (10,12) after translation.
													if (bRotate)
													{
														// X scale also multiplies Radius and, for texts, the
														// width value held in LineWidth.
														if (dScaleX != 1)
														{
															NewPoint.StartPoint.X = NewPoint.StartPoint.X * dScaleX;
															NewPoint.EndPoint.X = NewPoint.EndPoint.X * dScaleX;
															NewPoint.CenterPoint.X = NewPoint.CenterPoint.X * dScaleX;
															NewPoint.Radius = NewPoint.Radius * dScaleX;
															if (NewPoint.Type == DxfItemType.Text)
																NewPoint.LineWidth = NewPoint.LineWidth * dScaleX;
															if (NewPoint.SplineDef.FitPoints != null)
															{
																for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
																{
																	NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X * dScaleX, NewPoint.SplineDef.FitPoints[iFitCt].Y, NewPoint.SplineDef.FitPoints[iFitCt].Z);
																}
															}
															if (NewPoint.SplinePoints != null)
															{
																for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
																{
																	NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX * dScaleX, NewPoint.SplinePoints[iSplPtCt].PointY, NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
																}
															}
														}
														if (dScaleY != 1)
														{
															// Spline point radii are scaled only when X and Y
															// scales are equal: scales 2 and 2 turn radius 1
															// into 2, while scales 1 and 3 leave it at 1.
															double dScaleYXB = 1;
															if (dScaleX == dScaleY)
																dScaleYXB = dScaleY;
															NewPoint.StartPoint.Y = NewPoint.StartPoint.Y * dScaleY;
															NewPoint.EndPoint.Y = NewPoint.EndPoint.Y * dScaleY;
															NewPoint.CenterPoint.Y = NewPoint.CenterPoint.Y * dScaleY;
															// Text height follows the Y scale.
															if (NewPoint.Type == DxfItemType.Text)
																NewPoint.TextHeight = NewPoint.TextHeight * dScaleY;
															if (NewPoint.SplineDef.FitPoints != null)
															{
																for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
																{
																	NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X, NewPoint.SplineDef.FitPoints[iFitCt].Y * dScaleY, NewPoint.SplineDef.FitPoints[iFitCt].Z);
																}
															}
															if (NewPoint.SplinePoints != null)
															{
																for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
																{
																	NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX, NewPoint.SplinePoints[iSplPtCt].PointY * dScaleY, NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius * dScaleYXB, NewPoint.SplinePoints[iSplPtCt].Alpha);
																}
															}
														}
														if (iRow != 0 || iCol != 0)
														{
															NewPoint.StartPoint.X += (iRow * dColSp);
															NewPoint.StartPoint.Y += (iCol * dRowSp);
															NewPoint.EndPoint.X += (iRow * dColSp);
															NewPoint.EndPoint.Y += (iCol * dRowSp);
															NewPoint.CenterPoint.X += (iRow * dColSp);
															NewPoint.CenterPoint.Y += (iCol * dRowSp);
															if (NewPoint.SplineDef.FitPoints != null)
															{
																for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
																{
																	NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X + (iRow * dColSp), NewPoint.SplineDef.FitPoints[iFitCt].Y + (iCol * dRowSp), NewPoint.SplineDef.FitPoints[iFitCt].Z);
																}
															}
															if (NewPoint.SplinePoints != null)
															{
																for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
																{
																	NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX + (iRow * dColSp), NewPoint.SplinePoints[iSplPtCt].PointY + (iCol * dRowSp), NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
																}
															}
														}
														if (oInsert.TextRotate != 0)
														{
															// Cosine and sine of the insert angle converted from
															// degrees. Each point turns with x' = x cos - y sin
															// and y' = y cos + x sin; the old X is kept in
															// dTempRadR because the first assignment overwrites
															// it before Y needs it.
															double dRotateRad = Math.Cos(oInsert.TextRotate / 180 * Math.PI);
															double dormRadR = Math.Sin(oInsert.TextRotate / 180 * Math.PI);
															double dTempRadR = NewPoint.StartPoint.X;
															NewPoint.StartPoint.X = NewPoint.StartPoint.X * dRotateRad - NewPoint.StartPoint.Y * dormRadR;
															NewPoint.StartPoint.Y = NewPoint.StartPoint.Y * dRotateRad + dTempRadR * dormRadR;

															dTempRadR = NewPoint.EndPoint.X;
															NewPoint.EndPoint.X = NewPoint.EndPoint.X * dRotateRad - NewPoint.EndPoint.Y * dormRadR;
															NewPoint.EndPoint.Y = NewPoint.EndPoint.Y * dRotateRad + dTempRadR * dormRadR;

															dTempRadR = NewPoint.CenterPoint.X;
															NewPoint.CenterPoint.X = NewPoint.CenterPoint.X * dRotateRad - NewPoint.CenterPoint.Y * dormRadR;
															NewPoint.CenterPoint.Y = NewPoint.CenterPoint.Y * dRotateRad + dTempRadR * dormRadR;
															// Texts, arcs, circles and polyline arcs get the
															// insert angle added to their own angles, so their
															// orientation follows the rotated points.
															if (NewPoint.Type == DxfItemType.Text)
																NewPoint.TextRotate = NewPoint.TextRotate + oInsert.TextRotate;
															else if (NewPoint.Type == DxfItemType.Arc ||
																NewPoint.Type == DxfItemType.Circle ||
																NewPoint.Type == DxfItemType.Polyarc)
															{
																NewPoint.StartAngle = NewPoint.StartAngle + oInsert.TextRotate;
																NewPoint.EndAngle = NewPoint.EndAngle + oInsert.TextRotate;
															}
															// Fit points turn with the same cosine and sine, one
															// point at a time.
															if (NewPoint.SplineDef.FitPoints != null)
															{
																double dTempRadY = 0;
																for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
																{
																	dTempRadR = NewPoint.SplineDef.FitPoints[iFitCt].X;
																	dTempRadY = NewPoint.SplineDef.FitPoints[iFitCt].Y;
																	NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(dTempRadR * dRotateRad - dTempRadY * dormRadR, dTempRadY * dRotateRad + dTempRadR * dormRadR, NewPoint.SplineDef.FitPoints[iFitCt].Z);
																}
															}
														}
													}
													// Translation by the insertion point comes last,
													// after any scale, offset and rotation.
													NewPoint.StartPoint.X += oInsert.StartPoint.X;
													NewPoint.StartPoint.Y += oInsert.StartPoint.Y;
													NewPoint.EndPoint.X += oInsert.StartPoint.X;
													NewPoint.EndPoint.Y += oInsert.StartPoint.Y;
													NewPoint.CenterPoint.X += oInsert.StartPoint.X;
													NewPoint.CenterPoint.Y += oInsert.StartPoint.Y;
													if (sSectionType == "Entities")
													{
														if (NewPoint.Layer.Length > 6 && NewPoint.Layer.Substring(0, 6) == "Block_")
														{
															NewPoint.Layer = NewPoint.Layer.Remove(0, 6);
															if (!LayerList.ContainsKey(NewPoint.Layer))
																NewPoint.Layer = oInsert.Layer;
														}
													}
													else
													{
														// Inside a block the copies keep or gain the
														// "Block_" layer prefix, which keeps them on the
														// block layers until an insert in the entities
														// section strips it; solids take the insert's layer
														// instead.
														if (NewPoint.Layer.Length < 6 || NewPoint.Layer.Substring(0, 6) != "Block_")
															NewPoint.Layer = "Block_" + NewPoint.Layer;
														if (NewPoint.Type == DxfItemType.Solid)
															NewPoint.Layer = oInsert.Layer;
													}
													// The copy's handle is prefixed with the insert's
													// handle and a dash, so copies placed by different
													// inserts stay distinguishable; insert handle 1A and
													// object handle 2F give 1A-2F.
													NewPoint.Handle = oInsert.Handle + "-" + NewPoint.Handle;
													// A positive insert color overrides the copy's
													// color; 0 or a negative value keeps the copy's own.
													if (oInsert.ColorIndex > 0)
														NewPoint.ColorIndex = oInsert.ColorIndex;
													if (NewPoint.SplineDef.FitPoints != null)
													{
														for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
														{
															NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X + oInsert.StartPoint.X, NewPoint.SplineDef.FitPoints[iFitCt].Y + oInsert.StartPoint.Y, NewPoint.SplineDef.FitPoints[iFitCt].Z);
														}
													}
													if (NewPoint.SplinePoints != null)
													{
														for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
														{
															NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX + oInsert.StartPoint.X, NewPoint.SplinePoints[iSplPtCt].PointY + oInsert.StartPoint.Y, NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
														}
													}
													// Copies in the entities section are counted by type
													// and added to the result; copies inside a block
													// join BlockObjectList and are stored under the
													// enclosing block's name below.
													if (sSectionType == "Entities")
													{
														if (NewPoint.Type == DxfItemType.Solid) { soliden_count++; }
														else if (NewPoint.Type == DxfItemType.Line) { linecount++; }
														else if (NewPoint.Type == DxfItemType.Arc ||
															NewPoint.Type == DxfItemType.Circle) { circlecount++; }
														else if (NewPoint.Type == DxfItemType.Ellipse) { ellipsecount++; }
														else if (NewPoint.Type == DxfItemType.Leader) { leadercount++; }
														else if (NewPoint.Type == DxfItemType.Polyline ||
															NewPoint.Type == DxfItemType.Polyarc) { polylinecount++; }
														else if (NewPoint.Type == DxfItemType.Point) { pointcount++; }
														else if (NewPoint.Type == DxfItemType.Text) { textcount++; }
														else if (NewPoint.Type == DxfItemType.Solid)
														{
															soliden_count++;
														}
														else if (NewPoint.Type == DxfItemType.Spline ||
															NewPoint.Type == DxfItemType.SplineArc) { splinecount++; }
														else if (NewPoint.Type == DxfItemType.SplinePoint ||
															NewPoint.Type == DxfItemType.SplinePoint2) { totalsplinecount++; }
														else if (NewPoint.Type == DxfItemType.Hatch)
														{
															// A hatch consists of several segment objects, and
															// only the one at PolyIndex 0 or -1 adds to the
															// count, so each hatch counts once.
															if (NewPoint.PolyIndex == -1 || NewPoint.PolyIndex == 0)
																hatchcount++;
														}
														list.Add(Transform(NewPoint, TransStruct));
													}
													else
													{
														BlockObjectList.Add(NewPoint);
													}
												}
											}
										}
										// Copies made inside a block are appended to the enclosing
										// block, named in the insert's Name, creating its
										// BlockList entry when missing. The target name is then
										// removed from every pending list, and a list that becomes
										// empty drops its key, which marks that enclosing block
										// complete for later inserts.
										if (BlockObjectList.Count > 0 &&
											oInsert.Name.Length > 0)
										{
											int iNext = BlockList.IndexOfKey(oInsert.Name);
											if (iNext < 0)
											{
												BlockList.Add(oInsert.Name, BlockObjectList);
											}
											else
											{
												BlockList.Values[iNext].AddRange(BlockObjectList);
											}
											if (InsertTextList.Count > 0)
											{
												// Decrementing i after RemoveAt keeps the loop on
												// the entry that moved into the removed slot.
												for (int i = 0; i < InsertTextList.Count; i++)
												{
													if (InsertTextList.Values[i].Contains(oInsert.Text))
														InsertTextList.Values[i].Remove(oInsert.Text);
													if (InsertTextList.Values[i].Count == 0)
													{
														InsertTextList.RemoveAt(i);
														i--;
													}
												}
											}
										}
										// A fresh list keeps the next insert's copies apart from
										// these, which BlockList may now own; the expanded insert
										// then leaves the queue.
										BlockObjectList = new List<GraphObject>();
										InsertList.RemoveAt(iInsertPos);
									}
								}
							}
							catch
							{
							}
							break;
						#endregion
						#region LTYPE
						// One LTYPE record becomes one DxfLineType appended to listLineType after
						// its pairs are read. Code 2 gives Name, 3 Text, 5 Handle, 40 Length, each
						// 49 one more entry of DashLength in the order read, 70 Flag, and 73 only
						// sizes the dash list.
						case "LTYPE":
							{
								DxfLineType oDxfLineType = new DxfLineType();
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 2:
												oDxfLineType.Name = strCode;
												break;
											case 3:
												oDxfLineType.Text = strCode;
												break;
											case 5:
												oDxfLineType.Handle = strCode;
												break;
											case 40:
												// Both separator characters are mapped onto the
												// culture's separator before parsing, the same
												// conversion every real value in this method goes
												// through.
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												oDxfLineType.Length = Convert.ToDouble(strCode);
												break;
											case 49:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												oDxfLineType.DashLength.Add(dNumber);
												break;
											case 70:
												try
												{
													iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
													oDxfLineType.Flag = iNumber;
												}
												catch
												{
												}
												break;
											case 73:
												try
												{
													iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
													if (oDxfLineType.DashLength == null)
														oDxfLineType.DashLength = new List<double>();
													// The dash count only presets capacity; the list
													// still grows by one entry per code 49 read.
													oDxfLineType.DashLength.Capacity = iNumber;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Added after its pairs are read, when the next code 0 ends the
								// record.
								listLineType.Add(oDxfLineType);
							}
							break;
						#endregion
						#region POINT
						// Point entity: X and Y go to the center, start and end points alike, code
						// 39 goes to LineWidth, and code 50 sets both angles.
						case "POINT":
							{
								GraphObject oPoint = new GraphObject("Point", DxfItemType.Point);
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 5:
												oPoint.Handle = strCode;
												break;
											case 6:
												oPoint.Text = strCode;
												break;
											case 8:
												// Inside BLOCKS the layer name gets a "Block_"
												// prefix and a LayerProperties built with false is
												// registered for it when missing, so block layers
												// stay separate from drawing layers of the same
												// name.
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												oPoint.Layer = strCode;
												// The layer's default color becomes the object's
												// color until a code 62 overrides it; unknown layers
												// and lookup failures fall back to white.
												try
												{
													if (LayerList.ContainsKey(oPoint.Layer))
														oPoint.ColorIndex = LayerList[oPoint.Layer].DefaultColorIndex;
													else
														oPoint.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													oPoint.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Start and end mirror the center, so a point has no
												// extent.
												oPoint.CenterPoint.X = Convert.ToDouble(strCode);
												oPoint.StartPoint.X = oPoint.CenterPoint.X;
												oPoint.EndPoint.X = oPoint.CenterPoint.X;
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												oPoint.CenterPoint.Y = Convert.ToDouble(strCode);
												oPoint.StartPoint.Y = oPoint.CenterPoint.Y;
												oPoint.EndPoint.Y = oPoint.CenterPoint.Y;
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 39:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												oPoint.LineWidth = dNumber;
												break;
											case 50:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// A single angle is stored as both StartAngle and
												// EndAngle.
												oPoint.StartAngle = Convert.ToDouble(strCode);
												oPoint.EndAngle = oPoint.StartAngle;
												break;
											// Color 256 is replaced by the layer's default color
											// when that is not negative. The sign is then dropped
											// with Math.Abs, so -5 becomes 5. A value that fails
											// to parse sets -2, which later hides the object when
											// its layer is known.
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(oPoint.Layer))
														if (LayerList[oPoint.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[oPoint.Layer].DefaultColorIndex;
													oPoint.ColorIndex =Math.Abs(iNumber);
												}
												catch
												{
													oPoint.ColorIndex = -2;
												}
												break;
											// Extrusion X is set to -2 before parsing, so a value
											// that fails to parse leaves -2 rather than the value
											// from before.
											case 210:
												oPoint.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													oPoint.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												oPoint.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													oPoint.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													oPoint.ExDir3 = dNumber;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Output rule shared by the entity cases: in V15X mode, or in the
								// entities section, the object is counted and added unless its
								// known layer is Off or its color is -1 or lower; otherwise it
								// belongs to the block being read. In V15X mode block contents are
								// therefore output directly too, and bGetHasDxfBlocks records that
								// block data was met.
								if (verRead == DxfConverterVersion.V15X ||
									sSectionType == "Entities")
								{
									pointcount++;
									if (sSectionType != "Entities")
										bGetHasDxfBlocks = true;
									// break here leaves the switch, so a hidden point is counted
									// but never added.
									if (LayerList.ContainsKey(oPoint.Layer) &&
										(LayerList[oPoint.Layer].Off ||
										oPoint.ColorIndex <= -1)) break;
									// Only Transform's result enters the list.
									list.Add(Transform(oPoint, TransStruct));
								}
								else
								{
									// Kept untransformed in the current block; transforms happen
									// when the block is copied.
									BlockObjectList.Add(oPoint);
									bGetHasDxfBlocks = true;
								}
							}
							break;
						#endregion
						#region INSERT
						// An INSERT places a block: the block name is kept in Text, and a
						// SplineDef carries rows, columns, scales and spacing to the expansion
						// code. Scales default to 1, spacings to 0 and counts to 1, so an insert
						// without array or scale codes places one unscaled copy.
						case "INSERT":
							{
								// The insert lives in a GraphObject typed Leader; it is never
								// output itself, only the copies made from it.
								GraphObject oInsert = new GraphObject("Insert", DxfItemType.Leader);
								oInsert.SplineDef = new SplineProperty();
								double dScaleX = 1;
								double dScaleY = 1;
								double dScaleZ = 1;
								double dColSp = 0;
								double dRowSp = 0;
								double dInsertZ=0;
								int iRowCt = 1;
								int iColCt = 1;
								// The enclosing block's name is remembered so copies made inside a
								// block can be merged into it; in the entities section it stays
								// empty.
								if ((int)verRead >= 2)
								{
									oInsert.Name = (sSectionType == "Entities")?"":sBlockName;
								}

								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 100:
												break;
											case 2:
												// Code 2 is the name of the block to place;
												// expansion looks it up in BlockList.
												oInsert.Text = strCode;
												break;
											case 5:
												oInsert.Handle = strCode;
												break;
											case 6:
												oInsert.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												oInsert.Layer = strCode;
												// The layer's default color is taken only in V15X
												// mode; otherwise only an explicit code 62 colors
												// the insert.
												if (verRead != DxfConverterVersion.V15X)
													break;
												try
												{
													if (LayerList.ContainsKey(oInsert.Layer))
														oInsert.ColorIndex = LayerList[oInsert.Layer].DefaultColorIndex;
													else
														oInsert.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													oInsert.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// The insertion point is kept in the center, start
												// and end points; expansion adds StartPoint to every
												// copy.
												oInsert.CenterPoint.X = Convert.ToDouble(strCode);
												oInsert.StartPoint.X = oInsert.CenterPoint.X;
												oInsert.EndPoint.X = oInsert.CenterPoint.X;
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												oInsert.CenterPoint.Y = Convert.ToDouble(strCode);
												oInsert.StartPoint.Y = oInsert.CenterPoint.Y;
												oInsert.EndPoint.Y = oInsert.CenterPoint.Y;
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Insertion Z, added later to the Z of fit and
												// spline points of the copies.
												dInsertZ = Convert.ToDouble(strCode);
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Scale factors per axis; any left at 1 skips its
												// scaling step.
												dScaleX = Convert.ToDouble(strCode);
												break;
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dScaleY = Convert.ToDouble(strCode);
												break;
											case 43:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dScaleZ = Convert.ToDouble(strCode);
												break;
											case 44:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Spacing between columns and between rows of an
												// insert array.
												dColSp = Convert.ToDouble(strCode);
												break;
											case 45:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dRowSp = Convert.ToDouble(strCode);
												break;
											case 50:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Insert angle in degrees, used later for rotating
												// copies and adding to their angles.
												oInsert.TextRotate = Convert.ToDouble(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(oInsert.Layer))
														if (LayerList[oInsert.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[oInsert.Layer].DefaultColorIndex;
													// Same color rule as the other entities: 256 takes
													// the layer default when not negative, signs are
													// dropped, and a parse failure gives -2.
													oInsert.ColorIndex = Math.Abs(iNumber);
												}
												catch
												{
													oInsert.ColorIndex = -2;
												}
												break;
											case 66:
												//Attribs follow Flag (0 no Attribs, 1 Attribs follow)
												oInsert.SplineDef.CtrlNum=Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 70:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Row and column counts go into SplineDef and are
												// clamped to at least 1 below, so 0 or a negative
												// count still gives one copy.
												iRowCt = Convert.ToInt32(strCode.Replace(" ", ""));
												oInsert.SplineDef.FitNum = iRowCt;
												break;
											case 71:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												iColCt = Convert.ToInt32(strCode.Replace(" ", ""));
												oInsert.SplineDef.KnotNum = iColCt;
												break;
											case 210:
												oInsert.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													oInsert.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												oInsert.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													oInsert.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													oInsert.ExDir3 = dNumber;
												}
												catch
												{
												}
												break;
											case 330:
												oInsert.Text = strCode;
												break;
										}
									}
								} while (iReadCode > 0);
								// After V15X the insert is always expanded; in V15X mode only when
								// its layer is unknown, or known, on and with color 0 or higher.
								// When verRead is below V15X, bLayerOn stays false and no insert
								// is expanded.
								bool bLayerOn = verRead > DxfConverterVersion.V15X;
								if (!LayerList.ContainsKey(oInsert.Layer) ||
									(!LayerList[oInsert.Layer].Off &&
									oInsert.ColorIndex > -1))
									if (verRead == DxfConverterVersion.V15X)
										bLayerOn = true;
								// Clamping makes the grid loops run at least once.
								if (iColCt < 1)
									iColCt = 1;
								if (iRowCt < 1)
									iRowCt = 1;
								// Five KnotPoints entries in a fixed order, X, Y and Z scale, row
								// spacing, column spacing, read back by index when a queued insert
								// is expanded at ENDBLK; the order must stay the same in both
								// places.
								if (verRead > DxfConverterVersion.V15X)
								{
									oInsert.SplineDef.KnotPoints = new List<double>(5);
									oInsert.SplineDef.KnotPoints.Add(dScaleX);
									oInsert.SplineDef.KnotPoints.Add(dScaleY);
									oInsert.SplineDef.KnotPoints.Add(dScaleZ);
									oInsert.SplineDef.KnotPoints.Add(dRowSp);
									oInsert.SplineDef.KnotPoints.Add(dColSp);
									oInsert.SplineDef.FitNum = iRowCt;
									oInsert.SplineDef.KnotNum =iColCt;
								}
								// Inserts that are switched off or name no block are dropped
								// without being counted.
								if (!bLayerOn ||
									oInsert.Text==null ||
									oInsert.Text.Length <= 0) break;
								// Target already defined: expand now, with the same order of steps
								// as the ENDBLK path, scale, grid offset, rotation, translation.
								// Here Z scale alone does not select the full transform, fit point
								// Z values are multiplied by it when X or Y scale applies, and the
								// insertion Z is added to fit and spline points.
								if (BlockList.ContainsKey(oInsert.Text))
								{
									bGetHasDxfBlocks = true;
									// The full transform is chosen by a rotation or an X or Y
									// scale other than 1.
									bool bRotate = false;
									if (oInsert.TextRotate != 0 ||
										dScaleX != 1 || dScaleY != 1)
										bRotate = true;
									double dRotateRad;
									GraphObject NewPoint;
									int iSearch;
									iSearch = BlockList.IndexOfKey(oInsert.Text);
									foreach (GraphObject entItem in BlockList.Values[iSearch])
									{
										for (int iCol = 0; iCol < iColCt; iCol++)
										{
											for (int iRow = 0; iRow < iRowCt; iRow++)
											{
												// Each cell works on a Clone of the stored block
												// object, so the block can be placed again later.
												NewPoint = (GraphObject)entItem.Clone();
												if (!bRotate)
												{
													if (iRow != 0 || iCol != 0)
													{
														NewPoint.StartPoint.X += (iRow * dColSp);
														NewPoint.StartPoint.Y += (iCol * dRowSp);
														NewPoint.EndPoint.X += (iRow * dColSp);
														NewPoint.EndPoint.Y += (iCol * dRowSp);
														NewPoint.CenterPoint.X += (iRow * dColSp);
														NewPoint.CenterPoint.Y += (iCol * dRowSp);
														if (NewPoint.SplineDef.FitPoints != null)
														{
															for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
															{
																NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X + (iRow * dColSp), NewPoint.SplineDef.FitPoints[iFitCt].Y + (iCol * dRowSp), NewPoint.SplineDef.FitPoints[iFitCt].Z);
															}
														}
														if (NewPoint.SplinePoints != null)
														{
															for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
															{
																NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX + (iRow * dColSp), NewPoint.SplinePoints[iSplPtCt].PointY + (iCol * dRowSp), NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
															}
														}
													}
												}
												if (bRotate)
												{
													if (dScaleX != 1)
													{
														NewPoint.StartPoint.X = NewPoint.StartPoint.X * dScaleX;
														NewPoint.EndPoint.X = NewPoint.EndPoint.X * dScaleX;
														NewPoint.CenterPoint.X = NewPoint.CenterPoint.X * dScaleX;
														NewPoint.Radius = NewPoint.Radius * dScaleX;
														if (NewPoint.Type == DxfItemType.Text)
															NewPoint.LineWidth = (NewPoint.LineWidth * dScaleX);
														if (NewPoint.SplineDef.FitPoints != null)
														{
															for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
															{
																// Fit point Z is multiplied by the Z scale here as
																// well, alongside the X scaling.
																NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X * dScaleX, NewPoint.SplineDef.FitPoints[iFitCt].Y, NewPoint.SplineDef.FitPoints[iFitCt].Z * dScaleZ);
															}
														}
														if (NewPoint.SplinePoints!=null)
														{
															for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
															{
																NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX * dScaleX, NewPoint.SplinePoints[iSplPtCt].PointY, NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
															}
														}
													}
													if (dScaleY != 1)
													{
														double dScaleYXB = 1;
														if (dScaleX == dScaleY)
															dScaleYXB = dScaleY;
														NewPoint.StartPoint.Y = NewPoint.StartPoint.Y * dScaleY;
														NewPoint.EndPoint.Y = NewPoint.EndPoint.Y * dScaleY;
														NewPoint.CenterPoint.Y = NewPoint.CenterPoint.Y * dScaleY;
														if (NewPoint.Type == DxfItemType.Text)
															NewPoint.TextHeight = NewPoint.TextHeight * dScaleY;
														if (NewPoint.SplineDef.FitPoints != null)
														{
															for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
															{
																NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X, NewPoint.SplineDef.FitPoints[iFitCt].Y * dScaleY, NewPoint.SplineDef.FitPoints[iFitCt].Z * dScaleZ);
															}
														}
														if (NewPoint.SplinePoints!=null)
														{
															for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
															{
																NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX, NewPoint.SplinePoints[iSplPtCt].PointY * dScaleY, NewPoint.SplinePoints[iSplPtCt].PointZ, NewPoint.SplinePoints[iSplPtCt].Radius*dScaleYXB, NewPoint.SplinePoints[iSplPtCt].Alpha);
															}
														}
													}
													if (iRow != 0 || iCol != 0)
													{
														NewPoint.StartPoint.X += (iRow * dColSp);
														NewPoint.StartPoint.Y += (iCol * dRowSp);
														NewPoint.EndPoint.X += (iRow * dColSp);
														NewPoint.EndPoint.Y += (iCol * dRowSp);
														NewPoint.CenterPoint.X += (iRow * dColSp);
														NewPoint.CenterPoint.Y += (iCol * dRowSp);
														if (NewPoint.SplineDef.FitPoints != null)
														{
															for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
															{
																NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X + (iRow * dColSp), NewPoint.SplineDef.FitPoints[iFitCt].Y + (iCol * dRowSp), NewPoint.SplineDef.FitPoints[iFitCt].Z);
															}
														}
														if (NewPoint.SplinePoints != null)
														{
															for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
															{
																NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX + (iRow * dColSp), NewPoint.SplinePoints[iSplPtCt].PointY + (iCol * dRowSp), NewPoint.SplinePoints[iSplPtCt].PointZ , NewPoint.SplinePoints[iSplPtCt].Radius, NewPoint.SplinePoints[iSplPtCt].Alpha);
															}
														}
													}
													if (oInsert.TextRotate != 0)
													{
														// Cosine and sine of the insert angle in degrees;
														// points turn about the block origin before the
														// insertion point is added.
														dRotateRad = Math.Cos(oInsert.TextRotate / 180 * Math.PI);
														double dormRadR = Math.Sin(oInsert.TextRotate / 180 * Math.PI);
														double dTempRadR=NewPoint.StartPoint.X;
														NewPoint.StartPoint.X = NewPoint.StartPoint.X * dRotateRad - NewPoint.StartPoint.Y * dormRadR;
														NewPoint.StartPoint.Y = NewPoint.StartPoint.Y * dRotateRad + dTempRadR * dormRadR;

														dTempRadR = NewPoint.EndPoint.X;
														NewPoint.EndPoint.X = NewPoint.EndPoint.X * dRotateRad - NewPoint.EndPoint.Y * dormRadR;
														NewPoint.EndPoint.Y = NewPoint.EndPoint.Y * dRotateRad + dTempRadR * dormRadR;

														dTempRadR = NewPoint.CenterPoint.X;
														NewPoint.CenterPoint.X = NewPoint.CenterPoint.X * dRotateRad - NewPoint.CenterPoint.Y * dormRadR;
														NewPoint.CenterPoint.Y = NewPoint.CenterPoint.Y * dRotateRad + dTempRadR * dormRadR;
														if (NewPoint.Type == DxfItemType.Text)
															NewPoint.TextRotate = NewPoint.TextRotate + oInsert.TextRotate;
														else if (NewPoint.Type == DxfItemType.Arc ||
															NewPoint.Type == DxfItemType.Circle ||
															NewPoint.Type == DxfItemType.Polyarc)
														{
															NewPoint.StartAngle = NewPoint.StartAngle + oInsert.TextRotate;
															NewPoint.EndAngle = NewPoint.EndAngle + oInsert.TextRotate;
														}
														if (NewPoint.SplineDef.FitPoints != null)
														{
															double dTempRadY = 0;
															for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
															{
																dTempRadR = NewPoint.SplineDef.FitPoints[iFitCt].X;
																dTempRadY = NewPoint.SplineDef.FitPoints[iFitCt].Y;
																NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(dTempRadR * dRotateRad - dTempRadY * dormRadR, dTempRadY * dRotateRad + dTempRadR * dormRadR, NewPoint.SplineDef.FitPoints[iFitCt].Z);
															}
														}
													}
												}
												// Translation by the insertion point, applied after
												// any scaling, grid offset and rotation.
												NewPoint.StartPoint.X += oInsert.StartPoint.X;
												NewPoint.StartPoint.Y += oInsert.StartPoint.Y;
												NewPoint.EndPoint.X += oInsert.StartPoint.X;
												NewPoint.EndPoint.Y += oInsert.StartPoint.Y;
												NewPoint.CenterPoint.X += oInsert.StartPoint.X;
												NewPoint.CenterPoint.Y += oInsert.StartPoint.Y;
												// After V15X, copies in the entities section lose
												// the "Block_" layer prefix, copies inside a block
												// gain it with solids taking the insert's layer, and
												// handles are prefixed with the insert's handle and
												// a dash; in V15X mode the copy takes the insert's
												// color instead.
												if (verRead > DxfConverterVersion.V15X)
												{
													if (sSectionType == "Entities")
													{
														if (NewPoint.Layer.Length > 6 && NewPoint.Layer.Substring(0, 6) == "Block_")
															NewPoint.Layer = NewPoint.Layer.Remove(0, 6);
													}
													else
													{
														if (NewPoint.Layer.Length < 6 || NewPoint.Layer.Substring(0, 6) != "Block_")
															NewPoint.Layer = "Block_" + NewPoint.Layer;
														if (NewPoint.Type == DxfItemType.Solid)
															NewPoint.Layer = oInsert.Layer;
													}
													NewPoint.Handle = oInsert.Handle + "-" + NewPoint.Handle;
												}
												else
												{
													// V15X copies take the insert's color even when it
													// is 0 or negative.
													NewPoint.ColorIndex = oInsert.ColorIndex;
												}
												// A positive insert color wins in every mode.
												if (oInsert.ColorIndex>0)
													NewPoint.ColorIndex = oInsert.ColorIndex;
												if (NewPoint.SplineDef.FitPoints != null)
												{
													for (int iFitCt = 0; iFitCt < NewPoint.SplineDef.FitNum; iFitCt++)
													{
														// The insertion Z joins X and Y only for fit and
														// spline points; StartPoint, EndPoint and
														// CenterPoint carry no Z.
														NewPoint.SplineDef.FitPoints[iFitCt] = new DoublePointXYZ(NewPoint.SplineDef.FitPoints[iFitCt].X + oInsert.StartPoint.X, NewPoint.SplineDef.FitPoints[iFitCt].Y + oInsert.StartPoint.Y, NewPoint.SplineDef.FitPoints[iFitCt].Z + dInsertZ);
													}
												}
												if (NewPoint.SplinePoints != null)
												{
													for (int iSplPtCt = 0; iSplPtCt < NewPoint.SplinePoints.Count; iSplPtCt++)
													{
														NewPoint.SplinePoints[iSplPtCt] = new SplinePointsItem(NewPoint.SplinePoints[iSplPtCt].PointX + oInsert.StartPoint.X, NewPoint.SplinePoints[iSplPtCt].PointY + oInsert.StartPoint.Y, NewPoint.SplinePoints[iSplPtCt].PointZ + dInsertZ, NewPoint.SplinePoints[iSplPtCt].Radius,NewPoint.SplinePoints[iSplPtCt].Alpha);
													}
												}
												// Copies are counted by type before being added.
												// After V15X, lines and arcs with PolyIndex above -1
												// are pieces of a hatch and count once toward
												// hatches at index 0 instead of as lines or circles;
												// in V15X mode they always count as lines or
												// circles.
												if (verRead == DxfConverterVersion.V15X || 
													sSectionType == "Entities")
												{
													if (NewPoint.Type == DxfItemType.Solid) { soliden_count++; }
													else if (NewPoint.Type == DxfItemType.Line)
													{
														if (verRead == DxfConverterVersion.V15X)
															linecount++;
														else
															if (NewPoint.PolyIndex > -1)
														{
															if (NewPoint.PolyIndex == 0)
																hatchcount++;
														}
														else linecount++;
													}
													else if (NewPoint.Type == DxfItemType.Arc ||
														NewPoint.Type == DxfItemType.Circle)
													{
														if (verRead == DxfConverterVersion.V15X)
															circlecount++;
														else
															if (NewPoint.PolyIndex > -1)
														{
															if (NewPoint.PolyIndex == 0)
																hatchcount++;
														}
														else circlecount++;
													}
													else if (NewPoint.Type == DxfItemType.Ellipse) { ellipsecount++; }
													else if (NewPoint.Type == DxfItemType.Leader) { leadercount++; }
													else if (NewPoint.Type == DxfItemType.Polyline ||
														NewPoint.Type == DxfItemType.Polyarc) { polylinecount++; }
													else if (NewPoint.Type == DxfItemType.Point) { pointcount++; }
													else if (NewPoint.Type == DxfItemType.Text) { textcount++; }
													else if (NewPoint.Type == DxfItemType.Solid)
													{
														soliden_count++;
													}
													else if (NewPoint.Type == DxfItemType.Spline ||
														NewPoint.Type == DxfItemType.SplineArc) { splinecount++; }
													else if (NewPoint.Type == DxfItemType.SplinePoint ||
														NewPoint.Type == DxfItemType.SplinePoint2) { totalsplinecount++; }
													else if (NewPoint.Type == DxfItemType.Hatch)
													{
														hatchcount++;
													}
													// Copies of an insert are added without the layer
													// Off and color checks applied to parsed entities.
													list.Add(Transform(NewPoint, TransStruct));
												}
												else
												{
													// Copies made inside a block wait in BlockObjectList
													// until ENDBLK stores them under the enclosing
													// block's name.
													BlockObjectList.Add(NewPoint);
													bGetHasDxfBlocks = true;
												}
											}
										}
									}
								}
								else if ((int)verRead >= 2)
								{
									InsertList.Add(oInsert);
									if (oInsert.Name.Length > 0)
									{
										// One list per enclosing block; a block holding several
										// such inserts lists each target, duplicates included.
										int iTextSearch = InsertTextList.IndexOfKey(oInsert.Name);
										if (iTextSearch < 0)
											InsertTextList.Add(oInsert.Name, new List<string>() { oInsert.Text });
										else
											InsertTextList.Values[iTextSearch].Add(oInsert.Text);
									}
								}
							}
							break;
						#endregion
						#region CIRCLE
						// CIRCLE and ARC share this case; the object starts as a full circle from
						// 0 to 360 degrees and becomes an Arc once a code 50 or 51 angle is read.
						case "CIRCLE":
						case "ARC":
							{
								GraphObject Circle = new GraphObject("Circle", DxfItemType.Circle);
								Circle.DeltaAngle = 360;
								Circle.StartAngle = 0;
								Circle.EndAngle = 360;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 60:
												break ;
											case 100:
												break ;
											case 5:
												Circle.Handle = strCode;
												break;
											case 6:
												Circle.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												// The layer name, prefixed inside blocks, also
												// selects the default color and the Off check at the
												// end.
												Circle.Layer = strCode;
												try
												{
													if (LayerList.ContainsKey(Circle.Layer))
														Circle.ColorIndex = LayerList[Circle.Layer].DefaultColorIndex;
													else
														Circle.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													Circle.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Circle.CenterPoint.X = Convert.ToDouble(strCode);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Circle.CenterPoint.Y = Convert.ToDouble(strCode);
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 39:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												Circle.LineWidth = dNumber;
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Radius in drawing units; start and end points are
												// derived from it after all pairs are read.
												Circle.Radius = Convert.ToDouble(strCode);
												break;
											case 50:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Reading either angle switches the name and type to
												// Arc, so a CIRCLE keeps the 0 to 360 defaults.
												Circle.StartAngle = Convert.ToDouble(strCode);
												Circle.Name = "Arc";
												Circle.Type = DxfItemType.Arc;
												break;
											case 51:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Circle.EndAngle = Convert.ToDouble(strCode);
												Circle.Name = "Arc";
												Circle.Type = DxfItemType.Arc;
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Circle.Layer))
														if (LayerList[Circle.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Circle.Layer].DefaultColorIndex;
													Circle.ColorIndex = Math.Abs(iNumber);
												}
												catch 
												{
													Circle.ColorIndex = -2;
												}
												break;
											case 210:
												Circle.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Circle.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Circle.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Circle.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												// A negative extrusion Z marks the object as
												// mirrored in X; MirX is reset first so only the
												// last value read counts.
												Circle.MirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Circle.ExDir3 = dNumber;
													if (dNumber < 0)
														Circle.MirX = true;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								if (Circle.ExDir2 != 0)
								{
									Circle.EndAngle = 0;
									Circle.StartAngle = 0;
								}
								double dMirXTemp;
								// Mirroring negates the center X and reflects the angles: they
								// swap and each becomes 180 minus itself, so an arc from 0 to 90
								// becomes one from 90 to 180, the first quadrant reflected into
								// the second.
								if (Circle.MirX)
								{
									Circle.CenterPoint.X *= -1;
									dMirXTemp = Circle.StartAngle;
									Circle.StartAngle = Circle.EndAngle;
									Circle.EndAngle = dMirXTemp;
									Circle.StartAngle = 180 - Circle.StartAngle;
									Circle.EndAngle = 180 - Circle.EndAngle;
								}
								// Start and end points lie on the circle at the two angles in
								// degrees; radius 2 around (0,0) with start 90 gives (0,2).
								Circle.StartPoint.X = Circle.CenterPoint.X + Circle.Radius * Math.Cos(Math.PI * Circle.StartAngle / 180);
								Circle.StartPoint.Y = Circle.CenterPoint.Y + Circle.Radius * Math.Sin(Math.PI * Circle.StartAngle / 180);
								Circle.EndPoint.X = Circle.CenterPoint.X + Circle.Radius * Math.Cos(Math.PI * Circle.EndAngle / 180);
								Circle.EndPoint.Y = Circle.CenterPoint.Y + Circle.Radius * Math.Sin(Math.PI * Circle.EndAngle / 180);
								// Sweep measured counterclockwise; an end below the start wraps by
								// 360, so 350 to 10 gives 20 degrees and a full circle gives 360.
								if (Circle.EndAngle >= Circle.StartAngle)
									Circle.DeltaAngle = Circle.EndAngle - Circle.StartAngle;
								else Circle.DeltaAngle = Circle.EndAngle - Circle.StartAngle + 360;
								// Angles pass through RePeriod only after the sweep is computed,
								// so the sweep uses the values as read.
								Circle.StartAngle = RePeriod(Circle.StartAngle);
								Circle.EndAngle = RePeriod(Circle.EndAngle);
								// In V15X mode or in the entities section the circle is counted
								// and output unless its known layer is Off or its color is -1 or
								// lower; otherwise it joins the current block.
								if (verRead == DxfConverterVersion.V15X ||
									sSectionType == "Entities")
								{
									circlecount++;
									if (sSectionType != "Entities")
										bGetHasDxfBlocks = true;
									if (LayerList.ContainsKey(Circle.Layer) && (LayerList[Circle.Layer].Off ||
										Circle.ColorIndex <= -1)) break;
									list.Add(Transform(Circle, TransStruct));
								}
								else
								{
									BlockObjectList.Add(Circle);
									bGetHasDxfBlocks = true;
								}
							}
							break;
						#endregion
						#region LINE
						// Line entity: codes 10 and 20 set the start, 11 and 21 the end. The
						// midpoint is recomputed when each end coordinate arrives, which relies on
						// the start coordinates being read before the end coordinates.
						case "LINE":
							{
								GraphObject Line = new GraphObject("Line", DxfItemType.Line);
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 60:
												break;
											case 100:
												break;
											case 5:
												Line.Handle = strCode;
												break;
											case 6:
												Line.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												Line.Layer = strCode;
												try
												{
													if (LayerList.ContainsKey(Line.Layer))
													{
														Line.ColorIndex = LayerList[Line.Layer].DefaultColorIndex;

														// When Text is still an empty string after the layer
														// arrives, the layer's line type name fills it; a
														// code 6 read later replaces it.
														if (Line.Text == "")
														{
															Line.Text = LayerList[Line.Layer].Linetype;
														}
													}
													else
														Line.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													Line.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Start coordinates are stored directly; the center
												// waits for the end coordinates.
												Line.StartPoint.X = Convert.ToDouble(strCode);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Line.StartPoint.Y = Convert.ToDouble(strCode);
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Line.EndPoint.X = Convert.ToDouble(strCode);
												Line.CenterPoint.X = (Line.StartPoint.X + Line.EndPoint.X) / 2;
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Line.EndPoint.Y = Convert.ToDouble(strCode);
												Line.CenterPoint.Y = (Line.StartPoint.Y + Line.EndPoint.Y) / 2;
												break;
											case 31:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 370:
												strCode = strCode.Replace(" ", "");
												iNumber = Convert.ToInt32(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Line.Layer))
														if (LayerList[Line.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Line.Layer].DefaultColorIndex;
													Line.ColorIndex = Math.Abs(iNumber);
												}
												catch 
												{
													Line.ColorIndex = -2;
												}
												break;
											case 210:
												Line.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Line.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Line.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Line.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												Line.ExDir3 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Line.ExDir3 = dNumber;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								if (verRead == DxfConverterVersion.V15X ||
									sSectionType == "Entities")
								{
									linecount++;
									if (sSectionType != "Entities")
										bGetHasDxfBlocks = true;
									if (LayerList.ContainsKey(Line.Layer) && 
										LayerList[Line.Layer].Off ||
										Line.ColorIndex <= -1)
										break;
									list.Add(Transform(Line, TransStruct));
								}
								else
								{
									BlockObjectList.Add(Line);
									bGetHasDxfBlocks = true;
								}
							}
							break;
						#endregion
						#region ELLIPSE
						// Ellipse: code 11 and 21 give the major axis as a vector from the center,
						// kept in LineWidth for X and TextHeight for Y, with StartPoint at center
						// plus that vector. Code 40 is the minor-to-major ratio, kept in Radius;
						// codes 41 and 42 are start and end parameters in radians. Each step uses
						// values from earlier codes, so the order 10, 20, 11, 21, 40, 41, 42
						// matters.
						case "ELLIPSE":
							{
								GraphObject Ellipse = new GraphObject("Ellipse", DxfItemType.Ellipse);
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 100:
												break;
											case 5:
												Ellipse.Handle = strCode;
												break;
											case 6:
												Ellipse.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												Ellipse.Layer = strCode;
												try
												{
													if (LayerList.ContainsKey(Ellipse.Layer))
														Ellipse.ColorIndex = LayerList[Ellipse.Layer].DefaultColorIndex;
													else
														Ellipse.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													Ellipse.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Ellipse.CenterPoint.X = Convert.ToDouble(strCode);
												Ellipse.StartPoint.X = Ellipse.CenterPoint.X;
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Ellipse.CenterPoint.Y = Convert.ToDouble(strCode);
												Ellipse.StartPoint.Y = Ellipse.CenterPoint.Y;
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Ellipse.EndPoint.X = Convert.ToDouble(strCode);
												Ellipse.LineWidth = Ellipse.EndPoint.X;
												// StartPoint X becomes center plus the axis X; the Y
												// part follows with code 21.
												Ellipse.StartPoint.X = Ellipse.CenterPoint.X + Ellipse.EndPoint.X;
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Ellipse.EndPoint.Y = Convert.ToDouble(strCode);
												Ellipse.TextHeight = Ellipse.EndPoint.Y;
												// Angle of the major axis in degrees from its
												// vector. When the X part is larger the angle is
												// atan(y/x), so (4,3) gives 36.87; otherwise it is
												// atan(-x/y), so (3,4) gives -36.87. A zero divisor
												// leaves the angle at 0.
												try{
													double dAngle = 0;
													if (Math.Abs(Ellipse.LineWidth) > Math.Abs(Ellipse.TextHeight))
													{
														if (Ellipse.LineWidth != 0)
															dAngle = (double)(Math.Atan(Ellipse.TextHeight / Ellipse.LineWidth) * 180 / Math.PI);
													}
													else if(Ellipse.TextHeight!=0)
														dAngle = (double)(Math.Atan(-1 * Ellipse.LineWidth / Ellipse.TextHeight) * 180 / Math.PI);
													Ellipse.TextRotate = dAngle;
												}
												catch
												{
												}
												Ellipse.StartPoint.Y = Ellipse.CenterPoint.Y + Ellipse.EndPoint.Y;
												break;
											case 31:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// EndPoint is reused as the end of the minor axis:
												// its offset is the larger axis component times the
												// ratio, placed straight above the center when the
												// axis is mostly horizontal and straight right of it
												// otherwise. Axis (4,0) with ratio 0.5 around (0,0)
												// gives EndPoint (0,2).
												double dRatio = Convert.ToDouble(strCode);
												Ellipse.Radius = dRatio;
												if (Math.Abs(Ellipse.EndPoint.X) > Math.Abs(Ellipse.EndPoint.Y))
												{
													Ellipse.EndPoint.Y = Ellipse.EndPoint.X * dRatio + Ellipse.CenterPoint.Y;
													Ellipse.EndPoint.X = Ellipse.CenterPoint.X;
												}
												else
												{
													Ellipse.EndPoint.X = Ellipse.EndPoint.Y * dRatio + Ellipse.CenterPoint.X;
													Ellipse.EndPoint.Y = Ellipse.CenterPoint.Y;
												}
												// SplinePoints gets the four axis ends: center plus
												// and minus the major axis vector, and center plus
												// and minus that vector turned 90 degrees and scaled
												// by the ratio. For axis (4,0) and ratio 0.5 at the
												// origin they are (4,0), (0,2), (-4,0) and (0,-2).
												Ellipse.SplinePoints = new List<SplinePointsItem>();
												SplinePointsItem oNew;
												oNew=new SplinePointsItem();
												oNew.PointX = Ellipse.CenterPoint.X + Ellipse.LineWidth;
												oNew.PointY = Ellipse.CenterPoint.Y + Ellipse.TextHeight;
												Ellipse.SplinePoints.Add(oNew);
												oNew.PointX = Ellipse.CenterPoint.X - Ellipse.TextHeight * Ellipse.Radius;
												oNew.PointY = Ellipse.CenterPoint.Y + Ellipse.LineWidth * Ellipse.Radius;
												Ellipse.SplinePoints.Add(oNew);

												oNew.PointX = Ellipse.CenterPoint.X - Ellipse.LineWidth;
												oNew.PointY = Ellipse.CenterPoint.Y - Ellipse.TextHeight;
												Ellipse.SplinePoints.Add(oNew);

												oNew.PointX = Ellipse.CenterPoint.X + Ellipse.TextHeight * Ellipse.Radius;
												oNew.PointY = Ellipse.CenterPoint.Y - Ellipse.LineWidth * Ellipse.Radius;
												Ellipse.SplinePoints.Add(oNew);
												// A rotated ellipse gets two more points at center
												// minus and plus the half extents of its
												// axis-aligned bounding box, sqrt(a squared cos
												// squared + b squared sin squared) and sqrt(a
												// squared sin squared + b squared cos squared). Axis
												// (4,3) at 36.87 degrees gives a = 4 / 0.8 = 5; with
												// ratio 0.5, b = 2.5, and the half extents are
												// sqrt(18.25), about 4.27, and sqrt(13), about 3.61.
												if (Ellipse.TextRotate != 0)
												{
													double dRefA = 0;
													double dRefB = 0;
													double cosangle = Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
													double sinangle = Math.Sin(Ellipse.TextRotate / 180 * Math.PI);
													if (Math.Abs(Ellipse.LineWidth) > Math.Abs(Ellipse.TextHeight))
													{
														dRefA = Ellipse.LineWidth;
														if (Ellipse.TextRotate != 0)
															dRefA = dRefA / cosangle;
														dRefB = dRefA * Ellipse.Radius;
													}
													else
													{
														dRefB = Ellipse.TextHeight;
														if (Ellipse.TextRotate != 0)
															dRefB = dRefB / cosangle;
														dRefA = dRefB * Ellipse.Radius;
													}
													// xts and yts are the squared half extents along X
													// and Y.
													double xts = dRefA*dRefA * cosangle * cosangle + dRefB*dRefB * sinangle * sinangle;
													double yts = dRefA * dRefA * sinangle * sinangle + dRefB * dRefB * cosangle * cosangle;
													double dRefX =Math.Sqrt(xts);
													double dRefY =Math.Sqrt(yts);
													oNew.PointX = Ellipse.CenterPoint.X - dRefX;
													oNew.PointY = Ellipse.CenterPoint.Y - dRefY;
													Ellipse.SplinePoints.Add(oNew);

													oNew.PointX = Ellipse.CenterPoint.X + dRefX;
													oNew.PointY = Ellipse.CenterPoint.Y + dRefY;
													Ellipse.SplinePoints.Add(oNew);
												}
												break;
											// Start parameter: the start point is the parametric
											// point (a cos t, b sin t), with a quarter turn added
											// when the axis is mostly vertical, then rotated by
											// the axis angle and moved to the center. Axis (4,0),
											// ratio 0.5 and t of pi/2 give (0,2). A parameter of 0
											// keeps StartPoint at center plus the axis vector.
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												Ellipse.StartAngle = dNumber;
												if (Ellipse.StartAngle != 0)
												{
													double dRefX = 0;
													double dRefY = 0;
													double dRefR = 0;
													if (Math.Abs(Ellipse.LineWidth) > Math.Abs(Ellipse.TextHeight))
													{
														dRefX = Ellipse.LineWidth;

														if (Ellipse.TextRotate != 0)
															dRefX = dRefX / Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
														dRefR = dRefX * Ellipse.Radius;
													}
													else
													{
														dRefY = Math.PI / 2;
														dRefR = Ellipse.TextHeight;
														if (Ellipse.TextRotate != 0)
															dRefR = dRefR / Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
														dRefX = dRefR * Ellipse.Radius;
													}
													// The angle is stored in degrees, while the point
													// above still uses the radian value in dNumber.
													Ellipse.StartAngle = 180 * Ellipse.StartAngle / Math.PI;
													Ellipse.StartPoint.X = dRefX * Math.Cos(dNumber + dRefY);
													Ellipse.StartPoint.Y = dRefR * Math.Sin(dNumber + dRefY);
													if (Ellipse.TextRotate != 0)
													{
														double tempr = Ellipse.StartPoint.X * Math.Cos(Ellipse.TextRotate / 180 * Math.PI) - Ellipse.StartPoint.Y * Math.Sin(Ellipse.TextRotate / 180 * Math.PI);
														double tempt = Ellipse.StartPoint.X * Math.Sin(Ellipse.TextRotate / 180 * Math.PI) + Ellipse.StartPoint.Y * Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
														Ellipse.StartPoint.X = tempr;
														Ellipse.StartPoint.Y = tempt;
													}
													Ellipse.StartPoint.X += Ellipse.CenterPoint.X;
													Ellipse.StartPoint.Y += Ellipse.CenterPoint.Y;
												}
												break;
											// End parameter, handled like the start: converted to
											// degrees, and EndPoint becomes the parametric point,
											// replacing the minor-axis point set by code 40.
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												Ellipse.EndAngle = dNumber;
												if (Ellipse.EndAngle != 0)
												{
													Ellipse.EndAngle = (180 * Ellipse.EndAngle / Math.PI);
												}
												// Sweep in degrees; start 0 and end 2 pi give 360.
												Ellipse.DeltaAngle = Ellipse.EndAngle - Ellipse.StartAngle;
												double dMinA = 0;
												double dMaxX = 0;
												double dMaxR = 0;
												if (Math.Abs(Ellipse.LineWidth) > Math.Abs(Ellipse.TextHeight))
												{
													dMaxX = Ellipse.LineWidth;

													if (Ellipse.TextRotate != 0)
														dMaxX = dMaxX / Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
													dMaxR = dMaxX * Ellipse.Radius;
												}
												else
												{
													dMinA = Math.PI / 2;
													dMaxR = Ellipse.TextHeight;
													if (Ellipse.TextRotate != 0)
														dMaxR = dMaxR / Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
													dMaxX = dMaxR * Ellipse.Radius;
												}
												// Parametric end point before rotation about the
												// center and translation to it.
												Ellipse.EndPoint.X = dMaxX * Math.Cos(dNumber + dMinA);
												Ellipse.EndPoint.Y = dMaxR * Math.Sin(dNumber + dMinA);
												if (Ellipse.TextRotate != 0)
												{
													double tempr = Ellipse.EndPoint.X * Math.Cos(Ellipse.TextRotate / 180 * Math.PI) - Ellipse.EndPoint.Y * Math.Sin(Ellipse.TextRotate / 180 * Math.PI);
													double tempt = Ellipse.EndPoint.X * Math.Sin(Ellipse.TextRotate / 180 * Math.PI) + Ellipse.EndPoint.Y * Math.Cos(Ellipse.TextRotate / 180 * Math.PI);
													Ellipse.EndPoint.X = tempr;
													Ellipse.EndPoint.Y = tempt;
												}
												Ellipse.EndPoint.X += Ellipse.CenterPoint.X;
												Ellipse.EndPoint.Y += Ellipse.CenterPoint.Y;
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Ellipse.Layer))
														if (LayerList[Ellipse.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Ellipse.Layer].DefaultColorIndex;
													Ellipse.ColorIndex = Math.Abs(iNumber);
												}
												catch
												{
													Ellipse.ColorIndex = -2;
												}
												break;
											case 210:
												Ellipse.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Ellipse.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Ellipse.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Ellipse.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												Ellipse.MirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Ellipse.ExDir3 = dNumber;
													if (dNumber < 0)
														Ellipse.MirX = true;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Same output rule as circles, counting the ellipse before the
								// visibility test.
								if (verRead == DxfConverterVersion.V15X ||
									sSectionType == "Entities")
								{
									ellipsecount++;
									if (sSectionType != "Entities")
										bGetHasDxfBlocks = true;
									if (LayerList.ContainsKey(Ellipse.Layer) && LayerList[Ellipse.Layer].Off ||
										Ellipse.ColorIndex <=-1) break;
									list.Add(Transform(Ellipse, TransStruct));
								}
								else
								{
									BlockObjectList.Add(Ellipse);
									bGetHasDxfBlocks = true;
								}
							}
							break;
						#endregion
						#region MLINE
						// MLINE: codes 10 and 20 give a start point, every code 11 and 21 value is
						// gathered into dXpos and dYpos, color and extrusion codes are read as for
						// other entities, and the style and segment codes listed are read and
						// passed over.
						case "MLINE":
							{
								GraphObject Line = new GraphObject("MLine", DxfItemType.Line);
								List<double> dXpos = new List<double>();
								List<double> dYpos = new List<double>();
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 5:
												Line.Handle = strCode;
												break;
											case 6:
												Line.Text = strCode;
												break;
											case 2:
											case 3:
											case 4:
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												Line.Layer = strCode;
												try
												{
													if (LayerList.ContainsKey(Line.Layer))
														Line.ColorIndex = LayerList[Line.Layer].DefaultColorIndex;
													else
														Line.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													Line.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 7:
											case 340:
											case 70:
											case 71:
											case 40:
											case 41:
											case 12:
											case 13:
											case 73:
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Line.StartPoint.X = Convert.ToDouble(strCode);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Line.StartPoint.Y = Convert.ToDouble(strCode);
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Vertex X values gather in the order read; Y values
												// go to dYpos the same way.
												dXpos.Add(Convert.ToDouble(strCode));
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dYpos.Add(Convert.ToDouble(strCode));
												break;
											case 75:
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Line.Layer))
														if (LayerList[Line.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Line.Layer].DefaultColorIndex;
													Line.ColorIndex = Math.Abs(iNumber);
												}
												catch 
												{
													Line.ColorIndex = -2;
												}
												break;
											case 210:
												Line.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Line.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Line.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Line.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												Line.MirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Line.ExDir3 = dNumber;
													if (dNumber < 0)
														Line.MirX = true;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
							}
							break;
						#endregion
						#region TEXT
						// TEXT and MTEXT share this case. bFlagMText is true for TEXT and the
						// branches use it so: for TEXT, code 11 and 21 are the second alignment
						// point and 72 and 73 the justification; for MTEXT, 11 and 21 form a
						// direction vector turned into TextRotate, 71 is the attachment point and
						// 3 a leading text chunk.
						case "TEXT":
						case "MTEXT":
							{
								GraphObject Text = new GraphObject("Text", DxfItemType.Text);
								double dFontHeight = 0;
								double dFontRotate = 0;
								// Tested against the keyword before the first read overwrites
								// strCode.
								bool bFlagMText = strCode == "TEXT";
								if(!bFlagMText)Text.Name = "MTEXT";
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											// Text value: the %% sequences for diameter, degree
											// and plus-minus become those signs, a lone n or ~
											// becomes the diameter or degree sign, and each \U
											// followed by five characters is replaced by the
											// character HexToUnicode returns for the last four of
											// them. Values are appended, so chunks join in the
											// order read.
											case 1:
												try
												{
													int iSearchStr = strCode.IndexOf("%%");
													if (iSearchStr > -1)
													{
														if (strCode.Length > 0)
															strCode = strCode.Replace("%%c", "Ø");
														strCode = strCode.Replace("%%C", "Ø");
														if (strCode.Length > 0)
															strCode = strCode.Replace("%%d", "°");
														if (strCode.Length > 0)
															strCode = strCode.Replace("%%p", "±");
													}
													// Single-character values n and ~ become the
													// diameter and degree signs.
													if (strCode.Length==1)
													{
														if (strCode == "n")
															strCode = "Ø";
														else if (strCode == "~")
															strCode = "°";
													}
													// Each \U sequence found is replaced by one
													// character, and the search resumes one character
													// past its position.
													iSearchStr = strCode.IndexOf(@"\U");
													if (iSearchStr > -1)
													{
														string sCodestr = "";
														string sUnicode = "";
														while (iSearchStr > -1)
														{
															// A \U with fewer than five characters after it is
															// left in place when no earlier sequence in the same
															// value was decoded; the search then moves on.
															if (strCode.Length > iSearchStr + 5)
															{
																sCodestr = strCode.Substring(iSearchStr + 2, 5);
																char cComp = HexToUnicode(sCodestr.Substring(1));
																sUnicode = cComp.ToString();
															}
															if (sCodestr.Length > 0)
																strCode = strCode.Replace(@"\U" + sCodestr, sUnicode);
															iSearchStr = strCode.IndexOf(@"\U", iSearchStr + 1);
														}
													}
												}
												catch
												{
												}
												// Appended rather than assigned, so several code 1
												// values concatenate.
												Text.Text +=strCode;
												break;
											case 2:
												break;
											// For MTEXT a code 3 chunk replaces whatever Text
											// holds, and a later code 1 appends to it; TEXT
											// ignores code 3.
											case 3:
												if (bFlagMText) break;
												Text.Text = strCode;
												break;
											case 5:
												Text.Handle = strCode;
												break;
											case 6:
												// A BYBLOCK line type is marked with DeltaAngle
												// -1000; any other value sets 0.
												if (strCode == "BYBLOCK")
												{
													Text.DeltaAngle = -1000;
												}
												else
													Text.DeltaAngle = 0;
												break;
											case 7:
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												Text.Layer = strCode;
												try
												{
													if (LayerList.ContainsKey(Text.Layer))
														Text.ColorIndex = LayerList[Text.Layer].DefaultColorIndex;
													else
														Text.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													Text.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// The insertion point is copied to start, end and
												// center; later codes may move the end and center.
												Text.StartPoint.X = Convert.ToDouble(strCode);
												Text.EndPoint.X = Text.StartPoint.X;
												Text.CenterPoint.X = Text.StartPoint.X;
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Text.StartPoint.Y = Convert.ToDouble(strCode);
												Text.EndPoint.Y = Text.StartPoint.Y;
												Text.CenterPoint.Y = Text.StartPoint.Y;
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												dFontHeight = dNumber;
												// For MTEXT the X of the direction vector is only
												// kept in dFontHeight for code 21; for TEXT it is
												// also the second alignment point's X.
												if (!bFlagMText) break;
												Text.EndPoint.X = dNumber;
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFontRotate = Convert.ToDouble(strCode);
												// For MTEXT the direction vector, X from code 11 and
												// Y here, becomes an angle in degrees: asin(y),
												// reflected to 180 minus it when X is negative, then
												// moved into 0 to 360. Direction (-0.6, 0.8) gives
												// 180 - 53.13 = 126.87; (0, -1) gives -90, then 270;
												// the vector (0, 1) keeps the preset 90. Y must lie
												// within -1 to 1 for Asin to give a number.
												if (bFlagMText)
												{
													Text.EndPoint.Y = dFontRotate;
												}
												else
												{
													try
													{
														double dRa = 90;
														if (dFontHeight != 0 || dFontRotate != 1)
															dRa = (double)(Math.Asin(dFontRotate) / Math.PI * 180);
														if (dFontHeight < 0)
															dRa = 180 - dRa;
														if (dRa < 0)
															dRa += 360;
														Text.TextRotate = dRa;
													}
													catch
													{
													}
												}
												break;
											case 31:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Text height in drawing units.
												Text.TextHeight = Convert.ToDouble(strCode);
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												// For TEXT the width factor also sets EndPoint X to
												// start plus that factor, replacing any X read from
												// code 11, with the center halfway between; for
												// MTEXT it is only stored.
												if (!bFlagMText)
												{
													Text.LineWidth = dNumber;
													Text.EndPoint.X = Text.StartPoint.X + Text.LineWidth;
													Text.CenterPoint.X = (Text.StartPoint.X + Text.EndPoint.X) / 2;
												}
												else
												{
													Text.LineWidth = dNumber;
												}
												break;
											case 50:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Explicit rotation in degrees; replaces any angle
												// derived from the direction vector when it comes
												// later.
												Text.TextRotate = Convert.ToDouble(strCode);
												break;
											case 51:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Text.Layer))
														if (LayerList[Text.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Text.Layer].DefaultColorIndex;
													Text.ColorIndex = Math.Abs(iNumber);
												}
												catch 
												{
													Text.ColorIndex = -2;
												}
												break;
											case 210:
												Text.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Text.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Text.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Text.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												Text.MirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Text.ExDir3 = dNumber;
													if (dNumber < 0)
														Text.MirX = true;
												}
												catch
												{
												}
												break;
											// MTEXT attachment point 1 to 9 maps row by row from
											// top left to bottom right; other values keep the
											// current alignment.
											case 71:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (!bFlagMText)
													{
														switch (iNumber)
														{
															case 1:
																Text.TextAlign = tJustification.LeftTop;
																break;
															case 2:
																Text.TextAlign = tJustification.CenterTop;
																break;
															case 3:
																Text.TextAlign = tJustification.RightTop;
																break;
															case 4:
																Text.TextAlign = tJustification.LeftMiddle;
																break;
															case 5:
																Text.TextAlign = tJustification.CenterMiddle;
																break;
															case 6:
																Text.TextAlign = tJustification.RightMiddle;
																break;
															case 7:
																Text.TextAlign = tJustification.LeftBottom;
																break;
															case 8:
																Text.TextAlign = tJustification.CenterBottom;
																break;
															case 9:
																Text.TextAlign = tJustification.RightBottom;
																break;
														}
													}
												}
												catch
												{
												}
												break;
											// TEXT horizontal justification 0 to 5; the vertical
											// code 73 below merges with it, so it has to be read
											// first.
											case 72:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (bFlagMText)
													{
														switch (iNumber)
														{
															case 0:
																Text.TextAlign = tJustification.Left;
																break;
															case 1:
																Text.TextAlign = tJustification.Center;
																break;
															case 2:
																Text.TextAlign = tJustification.Right;
																break;
															case 3:
																Text.TextAlign = tJustification.Aligned;
																break;
															case 4:
																Text.TextAlign = tJustification.Middle;
																break;
															case 5:
																Text.TextAlign = tJustification.Fit;
																break;
														}
													}
												}
												catch
												{
												}
												break;
											// TEXT vertical justification: 1 bottom, 2 middle, 3
											// top, merged with the horizontal value already set; 0
											// keeps the alignment unchanged, and an Aligned,
											// Middle or Fit horizontal value falls back to the
											// left variant.
											case 73:
												if (!bFlagMText) break;
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													switch (iNumber)
													{
														case 0:
															break;
														case 1:
															if (Text.TextAlign == tJustification.Left)
																Text.TextAlign = tJustification.LeftBottom;
															else if (Text.TextAlign == tJustification.Center)
																Text.TextAlign = tJustification.CenterBottom;
															else if (Text.TextAlign == tJustification.Right)
																Text.TextAlign = tJustification.RightBottom;
															else
																Text.TextAlign = tJustification.LeftBottom;
															break;
														case 2:
															if (Text.TextAlign == tJustification.Left)
															{
																Text.TextAlign = tJustification.LeftMiddle;
															}
															else if (Text.TextAlign == tJustification.Center)
															{
																Text.TextAlign = tJustification.CenterMiddle;
															}
															else if (Text.TextAlign == tJustification.Right)
															{
																Text.TextAlign = tJustification.RightMiddle;
															}
															else
																Text.TextAlign = tJustification.LeftMiddle;
															break;
														case 3:
															if (Text.TextAlign == tJustification.Left)
															{
																Text.TextAlign = tJustification.LeftTop;
															}
															else if (Text.TextAlign == tJustification.Center)
															{
																Text.TextAlign = tJustification.CenterTop;
															}
															else if (Text.TextAlign == tJustification.Right)
															{
																Text.TextAlign = tJustification.RightTop;
															}
															else
																Text.TextAlign = tJustification.LeftTop;
															break;
													}
												}
												catch
												{
												}
												break;
											case 44:
											case 45:
											case 46:
											case 48:
												break;
											case 330:
												break;
										}
									}
								} while (iReadCode > 0);
								// Same output rule as the other entities, counting the text before
								// the visibility test.
								if (verRead == DxfConverterVersion.V15X ||
									sSectionType == "Entities")
								{
									textcount++;
									if (sSectionType != "Entities")
										bGetHasDxfBlocks = true;
									if (LayerList.ContainsKey(Text.Layer) && 
										(LayerList[Text.Layer].Off ||
										Text.ColorIndex <= -1)) break;
									list.Add(Transform(Text, TransStruct));
								}
								else
								{
									BlockObjectList.Add(Text);
									bGetHasDxfBlocks = true;
								}
							}
							break;
						#endregion
						#region POLYLINE
						// Old-style polyline: header pairs are followed by VERTEX entities, and
						// the read loop keeps going through their code-0 VERTEX pairs, ending only
						// at another code-0 keyword such as SEQEND. After the first VERTEX, layer
						// codes go to sNewLayer and coordinates feed the vertex lists.
						case "POLYLINE":
							{
								bool bClosed = false;
								int iColor = 0, iNewColor = 0;
								string sLayer = "", sNewLayer = "", sHandle = "";
								DoublePoint loPoint = new DoublePoint(0, 0);
								DoublePoint lNewPoint = new DoublePoint(0, 0);
								double dBulge = 0;
								double dLineWidth = 0;
								GraphObject Polylin = new GraphObject("PolyLine", DxfItemType.Polyline);
								List<double> dXpos = new List<double>();
								List<double> dYpos = new List<double>();
								List<double> Balfa = new List<double>();
								List<double> Brad = new List<double>();
								// Flips to true at the first VERTEX keyword and never back,
								// dividing header pairs from vertex pairs.
								bool bVertex = false;
								bool bMirX = false;
								double dExDir1 = 0;
								double dExDir2 = 0;
								double dExDir3 = 1;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									// Any VERTEX value marks the start of vertex data, even before
									// the switch below sees its code.
									if (strCode == "VERTEX")
									{
										bVertex = true;
									}
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 5:
												Polylin.Handle = strCode;
												sHandle = strCode;
												break;
											case 6:
												Polylin.Text = strCode;
												break;
											case 7:
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												// Before the first vertex the layer belongs to the
												// polyline; layers on vertices are kept apart and
												// used only when the header had none. Either way a
												// missing layer is registered with
												// LayerProperties(true) and its resolved color.
												if (!bVertex)
												{
													sLayer = strCode;
													try
													{
														if (LayerList.ContainsKey(sLayer))
															iColor = LayerList[sLayer].DefaultColorIndex;
														else
															iColor = (int)ColorIndex.White;
													}
													catch
													{
														iColor = (int)ColorIndex.White;
													}
													if (!LayerList.ContainsKey(sLayer))
													{
														LayerProperties newLayer2 = new LayerProperties(true);
														newLayer2.Name = sLayer;
														newLayer2.DefaultColorIndex = iColor;
														LayerList.Add(newLayer2.Name, newLayer2);
													}
												}
												else
												{
													sNewLayer = strCode;
													try
													{
														if (LayerList.ContainsKey(sNewLayer))
															iNewColor = LayerList[sNewLayer].DefaultColorIndex;
														else
															iNewColor = (int)ColorIndex.White;
													}
													catch
													{
														iNewColor = (int)ColorIndex.White;
													}
													if (!LayerList.ContainsKey(sNewLayer))
													{
														LayerProperties newLayer3 = new LayerProperties(true);
														newLayer3.Name = sNewLayer;
														newLayer3.DefaultColorIndex = iNewColor;
														LayerList.Add(newLayer3.Name, newLayer3);
													}
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Only vertex X values are kept; header coordinates
												// are parsed into dNumber.
												if (bVertex)
												{
													dXpos.Add(Convert.ToDouble(strCode));
												}
												else
													dNumber = Convert.ToDouble(strCode);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												if (!bVertex)
												{
													dNumber = Convert.ToDouble(strCode);
													break;
												}
												dYpos.Add(Convert.ToDouble(strCode));
												// A pending bulge from the previous vertex turns the
												// segment ending here into an arc. Its sweep is 4
												// atan(bulge), and the radius follows from the chord
												// c as sqrt(c squared / (2 (1 - cos sweep))). Bulge
												// 1 between (0,0) and (2,0) gives 180 degrees and
												// radius 1. Radii of sweeps over 180 degrees are
												// stored negative. Entry i of Balfa and Brad
												// describes the segment from vertex i-1 to vertex i.
												if (dBulge != 0)
												{
													double dAlffa = 4 * Math.Atan(dBulge);
													double dTempX = dXpos[dXpos.Count - 1];
													double dTempY = dYpos[dYpos.Count - 1];
													double dTempX2 = dXpos[dXpos.Count - 2];
													double dTempY2 = dYpos[dYpos.Count - 2];
													// The formula equals c / (2 sin(sweep / 2)); a zero
													// bulge never gets here, so the divisor is not zero.
													double dTempR = Math.Sqrt((((dTempX - dTempX2) *(dTempX - dTempX2)) + (dTempY - dTempY2)* (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
													if (Math.Abs(dAlffa) > Math.PI)
														dTempR = -1 * dTempR;
													dAlffa = dAlffa * 180 / Math.PI;
													Balfa.Add(dAlffa);
													Brad.Add(dTempR);
													// The bulge is consumed, so the next segment is
													// straight unless its own code 42 arrives.
													dBulge = 0;
												}
												else
												{
													Balfa.Add(0);
													Brad.Add(0);
												}
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												break;
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dBulge = Convert.ToDouble(strCode);
												break;
											case 43:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dLineWidth = Convert.ToDouble(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(sLayer))
														if (LayerList[sLayer].DefaultColorIndex > -1)
															iNumber = LayerList[sLayer].DefaultColorIndex;
													// A color on a vertex also replaces iColor, so the
													// last color read applies to every segment.
													iColor = Math.Abs(iNumber);
												}
												catch
												{
													iColor = -2;
												}
												if (!LayerList.ContainsKey(sLayer))
												{
													LayerProperties newLayer4 = new LayerProperties(true);
													newLayer4.Name = sLayer;
													newLayer4.DefaultColorIndex = iColor;
													LayerList.Add(newLayer4.Name, newLayer4);
												}
												break;
											// Bit 0 of the flags closes the polyline.
											case 70:
												CMath.IntBits oShapeFlag = new CMath.IntBits(Convert.ToInt32(strCode));
												if (oShapeFlag[0])
													bClosed = true;
												break;
											case 210:
												dExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													dExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												dExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													dExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												bMirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													dExDir3 = dNumber;
													if (dNumber < 0)
														bMirX = true;
												}
												catch
												{
												}
												break;
											default:
												break;
										}
									}
								} while (iReadCode > 0 || strCode == "VERTEX");
								// A closed polyline repeats its first vertex. A bulge left from
								// the last vertex makes the closing segment an arc; otherwise the
								// closing segment copies the first vertex's entry.
								if (bClosed)
								{
									dXpos.Add(dXpos[0]);
									dYpos.Add(dYpos[0]);
									if (dBulge != 0)
									{
										double dAlffa = 4 * Math.Atan(dBulge);
										double dTempX = dXpos[dXpos.Count - 1];
										double dTempY = dYpos[dYpos.Count - 1];
										double dTempX2 = dXpos[dXpos.Count - 2];
										double dTempY2 = dYpos[dYpos.Count - 2];
										double dTempR = Math.Sqrt((((dTempX - dTempX2) * (dTempX - dTempX2)) + (dTempY - dTempY2) * (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
										if (Math.Abs(dAlffa) > Math.PI)
											dTempR = -1 * dTempR;
										dAlffa = dAlffa * 180 / Math.PI;
										Balfa.Add(dAlffa);
										Brad.Add(dTempR);
										dBulge = 0;
									}
									else
									{
										Balfa.Add(Balfa[0]);
										Brad.Add(Brad[0]);
									}
								}
								// When the header had no layer, the last vertex layer and its
								// color are used instead.
								if (sLayer == "" && sNewLayer.Length > 0)
								{
									sLayer = sNewLayer;
									iColor = iNewColor;
								}
								// Each vertex after the first yields one segment object from the
								// previous vertex, with PolyIndex counting segments from 0, so
								// four vertices give three segments.
								for (int iCt = 0; iCt < dXpos.Count; iCt++)
								{
									if (iCt != 0)
									{
										loPoint = new DoublePoint(dXpos[iCt], dYpos[iCt]);
										Polylin = new GraphObject("PolyLine", DxfItemType.Polyline);
										Polylin.PolyIndex = iCt-1;
										Polylin.ColorIndex = iColor;
										Polylin.Layer = sLayer;
										Polylin.LineWidth = dLineWidth;
										Polylin.Handle = sHandle;
										Polylin.StartPoint = lNewPoint;
										Polylin.EndPoint = loPoint;
										Polylin.CenterPoint = new DoublePoint((lNewPoint.X + loPoint.X)/2, (lNewPoint.Y + loPoint.Y) / 2) ;
										Polylin.ExDir1 = dExDir1;
										Polylin.ExDir2 = dExDir2;
										Polylin.ExDir3 = dExDir3;
										Polylin.MirX = bMirX;
										// SplineDef receives the number of vertices minus 2, the
										// number of vertices and the closed flag for every
										// segment.
										Polylin.SplineDef = new SplineProperty(0, 0, dXpos.Count - 2, dXpos.Count, bClosed, null, null);
										// Arc segment: the center comes from CalccenterPoint given
										// both ends, the signed radius and the sweep; the start
										// angle comes from the start point's offset divided by the
										// radius. The quotients are clamped to -1 to 1 so rounding
										// cannot make Asin return NaN, and their signs pick the
										// quadrant: offset (-0.6, -0.8) gives asin -53.13 and a
										// start angle of 233.13.
										if (Math.Abs(Balfa[iCt])>0)
										{
											Polylin.DeltaAngle = Balfa[iCt];
											Polylin.Radius = Math.Abs(Brad[iCt]);
											Polylin.Name = "Arc";
											Polylin.Type = DxfItemType.Polyarc;
											Polylin.CenterPoint = CalccenterPoint(lNewPoint, loPoint, Brad[iCt], Balfa[iCt]);
											double YD = (Polylin.StartPoint.Y-Polylin.CenterPoint.Y)/  Polylin.Radius;
											if (YD > 1) YD = 1;
											if (YD < -1)
												YD = -1;
											double XD = (Polylin.StartPoint.X-Polylin.CenterPoint.X)/  Polylin.Radius;
											if (XD > 1) XD = 1;
											if (XD < -1)
												XD = -1;
											if (YD >= 0 && XD >= 0)
											{
												Polylin.StartAngle = 180 * Math.Asin(YD) / Math.PI;
											}
											if (YD >= 0 && XD < 0)
											{
												Polylin.StartAngle = 180 - 180 * Math.Asin(YD) / Math.PI;
											}
											if (YD < 0 && XD >= 0)
											{
												Polylin.StartAngle = 360 + 180 * Math.Asin(YD) / Math.PI;
											}
											if (YD < 0 && XD < 0)
											{
												Polylin.StartAngle = 180 - 180 * Math.Asin(YD) / Math.PI;
											}
											// A clockwise arc, with negative sweep, is stored
											// counterclockwise by swapping both angles and both
											// end points; start 90 with sweep -90 becomes an arc
											// from 0 to 90.
											Polylin.EndAngle = Polylin.StartAngle + Polylin.DeltaAngle;
											if (Polylin.DeltaAngle < 0)
											{
												double dTempA = Polylin.StartAngle;
												Polylin.StartAngle = Polylin.EndAngle;
												Polylin.EndAngle = dTempA;
												Polylin.StartPoint = loPoint;
												Polylin.EndPoint = lNewPoint;
											}
											// Angles pass through RePeriod after the swap.
											Polylin.StartAngle = RePeriod(Polylin.StartAngle);
											Polylin.EndAngle = RePeriod(Polylin.EndAngle);
										}
										// Segments are counted one by one, so a closed square adds
										// four to the polyline count.
										if (verRead == DxfConverterVersion.V15X ||
											sSectionType == "Entities")
										{
											polylinecount++;
											if (sSectionType != "Entities")
												bGetHasDxfBlocks = true;
											if (!LayerList[Polylin.Layer].Off &&
											Polylin.ColorIndex > -1)
												list.Add(Transform(Polylin, TransStruct));
										}
										else
										{
											BlockObjectList.Add(Polylin);
											bGetHasDxfBlocks = true;
										}
									}
									// The current vertex becomes the start of the next segment.
									lNewPoint = new DoublePoint(dXpos[iCt], dYpos[iCt]);
								}
							}
							break;
						#endregion
						#region LWPOLYLINE
						// LWPOLYLINE keeps its vertices inside one entity: each code 10 and 20
						// adds a vertex, codes 40 and 41 add that vertex's start and end widths,
						// and code 42 sets the bulge of the segment leading to the next vertex.
						// Code 90 only presets list capacities.
						case "LWPOLYLINE":
							{
								bool bClosed = false;
								int iColor = 0;
								int iVertexCounter = 0;
								string sLayer = "", sHandle = "";
								DoublePoint loPoint = new DoublePoint(0, 0);
								DoublePoint lNewPoint = new DoublePoint(0, 0);
								double sngDir = 0;
								double dLineWidth = 0;
								GraphObject Polylin = new GraphObject("PolyLine", DxfItemType.Polyline);
								List<double> dXpos = new List<double>();
								List<double> dYpos = new List<double>();
								List<double> Balfa = new List<double>();
								List<double> Brad = new List<double>();
								List<double> BspLineW2 = new List<double>();
								List<double> BspLineW = new List<double>();
								bool bMirX = false;
								double dExDir1 = 0;
								double dExDir2 = 0;
								double dExDir3 = 1;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 100:
												break;
											case 5:
												Polylin.Handle = strCode;
												sHandle = strCode;
												break;
											case 6:
												Polylin.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												sLayer = strCode;
												try
												{
													if (LayerList.ContainsKey(sLayer))
														iColor = LayerList[sLayer].DefaultColorIndex;
													else
														iColor = (int)ColorIndex.White;
												}
												catch
												{
													iColor = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dXpos.Add(Convert.ToDouble(strCode));
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dYpos.Add(Convert.ToDouble(strCode));
												// The bulge read after the previous vertex shapes
												// the segment ending here and is then reset, with
												// the same sweep and radius formula as POLYLINE.
												if (sngDir != 0)
												{
													double dAlffa = 4 * Math.Atan(sngDir);
													double dTempX = dXpos[dXpos.Count - 1];
													double dTempY = dYpos[dYpos.Count - 1];
													double dTempX2 = dXpos[dXpos.Count - 2];
													double dTempY2 = dYpos[dYpos.Count - 2];
													double dTempR = Math.Sqrt((((dTempX - dTempX2) *(dTempX - dTempX2)) + (dTempY - dTempY2)* (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
													if (Math.Abs(dAlffa) > Math.PI)
														dTempR = -1 * dTempR;
													dAlffa = dAlffa * 180 / Math.PI;
													Balfa.Add(dAlffa);
													Brad.Add(dTempR);
													sngDir = 0;
												}
												else
												{
													Balfa.Add(0);
													Brad.Add(0);
												}
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												break;
											case 38:
											case 39:
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Widths are collected in vertex order, one per code
												// 40 or 41, and matched to segments by index below.
												BspLineW.Add(Convert.ToDouble(strCode));
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												BspLineW2.Add(Convert.ToDouble(strCode));
												break;
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												sngDir = Convert.ToDouble(strCode);
												break;
											case 43:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dLineWidth = Convert.ToDouble(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(sLayer))
														if (LayerList[sLayer].DefaultColorIndex > -1)
															iNumber = LayerList[sLayer].DefaultColorIndex;
													iColor = Math.Abs(iNumber);
												}
												catch
												{
													iColor = -2;
												}
												break;
											case 70:
												CMath.IntBits oShapeFlag = new CMath.IntBits(Convert.ToInt32(strCode));
												if (oShapeFlag[0])
													bClosed = true;
												break;
											case 90:
												// Capacities are preset only before the first vertex
												// arrives; the lists still grow one entry at a time.
												iVertexCounter = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iVertexCounter > 0 && dXpos.Count == 0)
												{
													dXpos.Capacity = iVertexCounter + 1;
													dYpos.Capacity = iVertexCounter + 1;
													BspLineW.Capacity = iVertexCounter + 1;
													BspLineW2.Capacity = iVertexCounter + 1;
												}
												break;
											case 91:
												break;
											case 210:
												dExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													dExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												dExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													dExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												bMirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													dExDir3 = dNumber;
													if (dNumber < 0)
														bMirX = true;
												}
												catch
												{
												}
												break;
											default:
												break;
										}
									}
								} while (iReadCode > 0);
								// Closing repeats the first vertex, with the leftover bulge
								// shaping the closing segment.
								if (bClosed)
								{
									dXpos.Add(dXpos[0]);
									dYpos.Add(dYpos[0]);
									if (sngDir != 0)
									{
										double dAlffa = 4 * Math.Atan(sngDir);
										double dTempX = dXpos[dXpos.Count - 1];
										double dTempY = dYpos[dYpos.Count - 1];
										double dTempX2 = dXpos[dXpos.Count - 2];
										double dTempY2 = dYpos[dYpos.Count - 2];
										double dTempR = Math.Sqrt((((dTempX - dTempX2) * (dTempX - dTempX2)) + (dTempY - dTempY2) * (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
										if (Math.Abs(dAlffa) > Math.PI)
											dTempR = -1 * dTempR;
										dAlffa = dAlffa * 180 / Math.PI;
										Balfa.Add(dAlffa);
										Brad.Add(dTempR);
										sngDir = 0;
									}
									else
									{
										Balfa.Add(Balfa[0]);
										Brad.Add(Brad[0]);
									}
								}
								for (int iCt = 0; iCt < dXpos.Count; iCt++)
								{
									if (iCt != 0)
									{
										loPoint = new DoublePoint(dXpos[iCt], dYpos[iCt]);
										Polylin = new GraphObject("PolyLine", DxfItemType.Polyline);
										Polylin.ColorIndex = iColor;
										Polylin.Layer = sLayer;
										Polylin.LineWidth = dLineWidth;
										Polylin.PolyIndex = iCt-1;
										Polylin.Handle = sHandle;
										Polylin.StartPoint = lNewPoint;
										Polylin.EndPoint = loPoint;
										Polylin.CenterPoint = new DoublePoint((lNewPoint.X + loPoint.X) / 2, (lNewPoint.Y + loPoint.Y) / 2);
										Polylin.MirX = bMirX;
										Polylin.ExDir1 = dExDir1;
										Polylin.ExDir2 = dExDir2;
										Polylin.ExDir3 = dExDir3;
										// Per-segment widths: start and end width of the segment's
										// first vertex, 0 for any not given, and null when the
										// polyline has no code 40 at all.
										List<double> oWidths = null;
										if (BspLineW.Count > 0)
										{
											oWidths = new List<double>();
											if (BspLineW.Count > iCt - 1)
												oWidths.Add(BspLineW[iCt - 1]);
											else
												oWidths.Add(0);
											if (BspLineW2.Count > iCt - 1)
												oWidths.Add(BspLineW2[iCt - 1]);
											else
												oWidths.Add(0);
										}
										// The widths travel in SplineDef alongside the vertex
										// counts and the closed flag.
										Polylin.SplineDef = new SplineProperty(0, 0, dXpos.Count - 2, dXpos.Count, bClosed, null, oWidths);
										if (Math.Abs(Balfa[iCt]) > 0)
										{
											Polylin.DeltaAngle = Balfa[iCt];
											Polylin.Radius = Math.Abs(Brad[iCt]);
											Polylin.Name = "Arc";
											Polylin.Type = DxfItemType.Polyarc;
											Polylin.CenterPoint = CalccenterPoint(lNewPoint, loPoint, Brad[iCt], Balfa[iCt]);
											double YD = (Polylin.StartPoint.Y - Polylin.CenterPoint.Y) / Polylin.Radius;
											if (YD > 1) YD = 1;
											if (YD < -1)
												YD = -1;
											double XD = (Polylin.StartPoint.X - Polylin.CenterPoint.X) / Polylin.Radius;
											if (XD > 1) XD = 1;
											if (XD < -1)
												XD = -1;
											if (YD >= 0 && XD >= 0)
											{
												Polylin.StartAngle = 180 * Math.Asin(YD) / Math.PI;
											}
											if (YD >= 0 && XD < 0)
											{
												Polylin.StartAngle = 180 - 180 * Math.Asin(YD) / Math.PI;
											}
											if (YD < 0 && XD >= 0)
											{
												Polylin.StartAngle = 360 + 180 * Math.Asin(YD) / Math.PI;
											}
											if (YD < 0 && XD < 0)
											{
												Polylin.StartAngle = 180 - 180 * Math.Asin(YD) / Math.PI;
											}
											Polylin.EndAngle = Polylin.StartAngle + Polylin.DeltaAngle;
											if (Polylin.DeltaAngle < 0)
											{
												double dTempA = Polylin.StartAngle;
												Polylin.StartAngle = Polylin.EndAngle;
												Polylin.EndAngle = dTempA;
												Polylin.StartPoint = loPoint;
												Polylin.EndPoint = lNewPoint;
											}
											Polylin.StartAngle = RePeriod(Polylin.StartAngle);
											Polylin.EndAngle = RePeriod(Polylin.EndAngle);
										}
										if (verRead == DxfConverterVersion.V15X ||
											sSectionType == "Entities")
										{
											polylinecount++;
											if (sSectionType != "Entities")
												bGetHasDxfBlocks = true;
											// An unknown layer does not hide the segment here; a
											// known layer hides it when Off or when the color is
											// -1 or lower.
											if (!LayerList.ContainsKey(Polylin.Layer) || 
												(!LayerList[Polylin.Layer].Off &&
												Polylin.ColorIndex > -1))
												list.Add(Transform(Polylin, TransStruct));
										}
										else
										{
											BlockObjectList.Add(Polylin);
											bGetHasDxfBlocks = true;
										}
									}
									// The current vertex starts the next segment.
									lNewPoint = new DoublePoint(dXpos[iCt], dYpos[iCt]);
								}
							}
							break;
						#endregion
						#region SOLID
						// SOLID collects its corners: code 10, 20 and 30 for the first and codes
						// 11 to 13, 21 to 23 and 31 to 33 for the others, in the order read.
						case "SOLID":
							{
								int iTxtColor = 0;
								string sFanLayer = "";
								GraphObject Fan = new GraphObject("Solid", DxfItemType.Solid);
								List<double> dFanPosX = new List<double>();
								List<double> dFanPosY = new List<double>();
								List<double> dFanPosZ = new List<double>();
								dFanPosX.Capacity = 5;
								dFanPosY.Capacity = 5;
								dFanPosZ.Capacity = 5;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 100:
												break;
											case 5:
												Fan.Handle = strCode;
												break;
											case 6:
												Fan.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												sFanLayer = strCode;
												Fan.Layer = sFanLayer;
												try
												{
													if (LayerList.ContainsKey(sFanLayer))
														iTxtColor = LayerList[sFanLayer].DefaultColorIndex;
													else
														iTxtColor = (int)ColorIndex.White;
												}
												catch
												{
													iTxtColor = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFanPosX.Add(Convert.ToDouble(strCode));
												// StartPoint follows the first corner only; later
												// corners do not move it while reading.
												Fan.StartPoint.X = dFanPosX[0];
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFanPosY.Add(Convert.ToDouble(strCode));
												Fan.StartPoint.Y = dFanPosY[0];
												Fan.EndPoint = Fan.StartPoint;
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFanPosZ.Add(Convert.ToDouble(strCode));
												break;
											case 11:
											case 12:
											case 13:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												// Corners two to four are appended in the order
												// their codes appear, so the X, Y and Z lists line
												// up when each corner supplies all of its codes.
												dFanPosX.Add(dNumber);
												break;
											case 21:
											case 22:
											case 23:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												dFanPosY.Add(dNumber);
												break;
											case 31:
											case 32:
											case 33:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												dFanPosZ.Add(dNumber);
												break;
											case 39:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Fan.LineWidth = Convert.ToDouble(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(sFanLayer))
														if (LayerList[sFanLayer].DefaultColorIndex > -1)
															iNumber = LayerList[sFanLayer].DefaultColorIndex;
													iTxtColor = Math.Abs(iNumber);
												}
												catch
												{
													iTxtColor = -2;
												}
												// The layer default goes only into iTxtColor, which
												// the outline edges and the visibility test use;
												// Fan.ColorIndex is set only by code 62.
												Fan.ColorIndex = iTxtColor;
												break;
											case 210:
												Fan.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													Fan.ExDir1 = Convert.ToDouble(strCode);
												}
												catch
												{
												}
												break;
											case 220:
												Fan.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													Fan.ExDir2 = Convert.ToDouble(strCode);
												}
												catch
												{
												}
												break;
											case 230:
												Fan.ExDir3 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													Fan.ExDir3 = Convert.ToDouble(strCode);
												}
												catch
												{
												}
												break;
											default:
												break;
										}
									}
								} while (iReadCode > 0);
								// In V15X mode the solid becomes its outline: the first corner is
								// repeated and each pair of consecutive corners gives one edge
								// object.
								if (verRead == DxfConverterVersion.V15X)
								{
									dFanPosX.Add(dFanPosX[0]);
									dFanPosY.Add(dFanPosY[0]);
									dFanPosZ.Add(dFanPosZ[0]);
									// oTempPoint starts at (0,0) but is first used for the second
									// corner, after being set to the first.
									DoublePoint oTempPoint = new DoublePoint(0, 0);
									for (int iCt = 0; iCt < dFanPosX.Count; iCt++)
									{
										if (iCt != 0)
										{
											DoublePoint oNew = new DoublePoint(dFanPosX[iCt], dFanPosY[iCt]);
											GraphObject Line = new GraphObject("Solid", DxfItemType.Solid);
											Line.ColorIndex = iTxtColor;
											Line.Layer = sFanLayer;
											Line.Handle = Fan.Handle;
											Line.StartPoint = oTempPoint;
											Line.EndPoint = oNew;
											// Each edge's center is the midpoint of its two
											// corners.
											Line.CenterPoint = new DoublePoint((dFanPosX[iCt] + dFanPosX[iCt - 1]) / 2, (dFanPosY[iCt] + dFanPosY[iCt - 1]) / 2);
											Line.ExDir1 = Fan.ExDir1;
											Line.ExDir2 = Fan.ExDir2;
											Line.ExDir3 = Fan.ExDir3;
											BlockObjectList.Add(Line);
											if (verRead == DxfConverterVersion.V15X ||
												sSectionType == "Entities")
											{
												if (sSectionType != "Entities")
													bGetHasDxfBlocks = true;
												// An edge whose two corners coincide, such as
												// between a third corner and an identical fourth, is
												// neither counted nor drawn.
												if (!oTempPoint.Equals(oNew))
												{
													soliden_count++;
													if (!LayerList[Line.Layer].Off &&
														iTxtColor > -1)
														list.Add(Transform(Line, TransStruct));
												}
											}
											else
											{
												BlockObjectList.Add(Line);
												bGetHasDxfBlocks = true;
											}
										}
										oTempPoint = new DoublePoint(dFanPosX[iCt], dFanPosY[iCt]);
									}
								}
								else
								{
									// Otherwise one Solid keeps all corners as fit points and is
									// marked closed when it has four. The loop lowers StartPoint
									// toward the smallest and raises EndPoint toward the largest
									// corner coordinates, and the center is set midway between
									// them.
									Fan.SplineDef.FitNum = dFanPosX.Count;
									Fan.SplineDef.FitPoints = new List<DoublePointXYZ>(dFanPosX.Count);
									Fan.SplineDef.Closed = dFanPosX.Count == 4;
									for (int iCt = 0; iCt < dFanPosX.Count; iCt++)
									{
										if (dFanPosX[iCt] < Fan.StartPoint.X)
											Fan.StartPoint.X = dFanPosX[iCt];
										if (dFanPosY[iCt] < Fan.StartPoint.Y)
											Fan.StartPoint.Y = dFanPosY[iCt];
										if (dFanPosX[iCt] > Fan.EndPoint.X)
											Fan.EndPoint.X = dFanPosX[iCt];
										if (dFanPosY[iCt] > Fan.EndPoint.Y)
											Fan.EndPoint.Y = dFanPosY[iCt];
										// Z comes from the Z list when it has an entry for this
										// corner, else 0.
										if (dFanPosZ.Count > iCt)
											Fan.SplineDef.FitPoints.Add(new DoublePointXYZ(dFanPosX[iCt], dFanPosY[iCt], dFanPosZ[iCt]));
										else
											Fan.SplineDef.FitPoints.Add(new DoublePointXYZ(dFanPosX[iCt], dFanPosY[iCt], 0));
									}
									Fan.CenterPoint.X = (Fan.StartPoint.X + Fan.EndPoint.X) / 2;
									Fan.CenterPoint.Y = (Fan.StartPoint.Y + Fan.EndPoint.Y) / 2;
									if (verRead == DxfConverterVersion.V15X ||
										sSectionType == "Entities")
									{
										soliden_count++;
										if (sSectionType != "Entities")
											bGetHasDxfBlocks = true;
										if (LayerList[Fan.Layer].Off ||
											iTxtColor <= -1) break;
										list.Add(Transform(Fan, TransStruct));
									}
									else
									{
										BlockObjectList.Add(Fan);
										bGetHasDxfBlocks = true;
									}
								}
							}
							break;
						#endregion
						#region SPLINE
						// SPLINE: codes 10, 20 and 30 are control points, 11, 21 and 31 fit
						// points, 40 knot values, 70 flags with bit 0 for closed, 71 the degree,
						// and 72 to 74 counts that preset capacities. A bulge from code 42 turns
						// control segments into arcs with the polyline formula.
						case "SPLINE":
							{
								string sSpHandle="";
								bool bflagClosed = false;
								int iSplineT=0;
								string sSplineLayer = "";
								double dBulgeFactor=0;
								double dSpLineWidth=0;
								int iControlPointCt=0;
								int iKnotPointCt=0;
								int iDegr=0;
								int iKnotValueCt=0;
								GraphObject Spline = new GraphObject("Spline", DxfItemType.Spline);
								List<double> dSplxPos = new List<double>();
								List<double> dSplyPos = new List<double>();
								List<double> dSplzPos = new List<double>();
								List<double> dFitX = new List<double>();
								List<double> dFitY = new List<double>();
								List<double> dFitZ = new List<double>();
								List<double> dBulge = new List<double>();
								List<double> dBulgeY = new List<double>();
								List<double> dKnotPoints = new List<double>();
								List<DoublePointXYZ> vFitPoints;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 5:
												Spline.Handle = strCode;
												sSpHandle = strCode;
												break;
											case 6:
												Spline.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												sSplineLayer = strCode;
												try
												{
													if (LayerList.ContainsKey(sSplineLayer))
														iSplineT = LayerList[sSplineLayer].DefaultColorIndex;
													else
														iSplineT = (int)ColorIndex.White;
												}
												catch
												{
													iSplineT = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dSplxPos.Add(Convert.ToDouble(strCode));
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFitX.Add(Convert.ToDouble(strCode));
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dSplyPos.Add(Convert.ToDouble(strCode));
												// The bulge is kept after use, so it applies to
												// every later control point until another code 42
												// arrives. The first point gets angle and radius 0
												// because no chord exists yet.
												if (dBulgeFactor != 0)
												{
													if (dSplxPos.Count > 1 && dSplyPos.Count > 1)
													{
														double dAlffa = 4 * Math.Atan(dBulgeFactor);
														double dTempX = dSplxPos[dSplxPos.Count - 1];
														double dTempY = dSplyPos[dSplyPos.Count - 1];
														double dTempX2 = dSplxPos[dSplxPos.Count - 2];
														double dTempY2 = dSplyPos[dSplyPos.Count - 2];
														double dTempR = Math.Sqrt((((dTempX - dTempX2) * (dTempX - dTempX2)) + (dTempY - dTempY2) * (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
														if (Math.Abs(dAlffa) > Math.PI)
															dTempR = -1 * dTempR;
														dAlffa = dAlffa * 180 / Math.PI;
														dBulge.Add(dAlffa);
														dBulgeY.Add(dTempR);
													}
													else
													{
														dBulge.Add(0);
														dBulgeY.Add(0);
													}
												}
												else
												{
													dBulge.Add(0);
													dBulgeY.Add(0);
												}
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFitY.Add(Convert.ToDouble(strCode));
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dSplzPos.Add(Convert.ToDouble(strCode));
												break;
											case 31:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dFitZ.Add(Convert.ToDouble(strCode));
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Knot values collect in the order read and pass to
												// SplineDef unchanged.
												dKnotPoints.Add(Convert.ToDouble(strCode));
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dSpLineWidth = Convert.ToDouble(strCode);
												break;
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dBulgeFactor = Convert.ToDouble(strCode);
												break;
											case 43:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(sSplineLayer))
														if (LayerList[sSplineLayer].DefaultColorIndex > -1)
															iNumber = LayerList[sSplineLayer].DefaultColorIndex;
													iSplineT = Math.Abs(iNumber);
												}
												catch
												{
													iSplineT = -2;
												}
												break;
											case 70:
												// Bit 0 of the flags closes the spline.
												CMath.IntBits oFlag = new CMath.IntBits(Convert.ToInt32(strCode));
												if (oFlag[0])
													bflagClosed = true;
												break;
											case 71:
												iDegr = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 72:
												iKnotValueCt = Convert.ToInt32(strCode.Replace(" ", ""));
												// Capacity is preset only while the list is still
												// empty.
												if (iKnotValueCt > 0 && dKnotPoints.Count == 0)
													dKnotPoints.Capacity = iKnotValueCt;
												break;
											case 73:
												iControlPointCt = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iControlPointCt > 0 && dSplxPos.Count == 0)
												{
													dSplxPos.Capacity = iControlPointCt + 1;
													dSplyPos.Capacity = iControlPointCt + 1;
													dSplzPos.Capacity = iControlPointCt + 1;
													dBulge.Capacity = iControlPointCt + 1;
													dBulgeY.Capacity = iControlPointCt + 1;
												}
												break;
											case 74:
												iKnotPointCt = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iKnotPointCt > 0 && dFitX.Count == 0)
												{
													dFitX.Capacity = iKnotPointCt;
													dFitY.Capacity = iKnotPointCt;
													dFitZ.Capacity = iKnotPointCt;
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Every spline counts once, whether output, stored in a block or
								// neither.
								splinecount++;

								// Closing repeats the first point, but only when the last point
								// differs from the first in both X and Y. Control points take
								// precedence; fit points are closed only when there are no control
								// points.
								if (bflagClosed)
								{
									if (dSplxPos.Count > 0)
									{
										if (!dSplxPos[dSplxPos.Count - 1].Equals(dSplxPos[0]))
										{
											if (!dSplyPos[dSplyPos.Count - 1].Equals(dSplyPos[0]))
											{
												dSplxPos.Add(dSplxPos[0]);
												dSplyPos.Add(dSplyPos[0]);
												dSplzPos.Add(dSplzPos[0]);
											}
										}
									}
									else if (dFitX.Count > 0)
									{
										if (!dFitX[dFitX.Count - 1].Equals(dFitX[0]))
										{
											if (!dFitY[dFitY.Count - 1].Equals(dFitY[0]))
											{
												dFitX.Add(dFitX[0]);
												dFitY.Add(dFitY[0]);
												dFitZ.Add(dFitZ[0]);
											}
										}
									}
									if (dSplxPos.Count > 0)
									{
										// After closing, a control list longer than the bulge list
										// gains one entry: the closing segment's arc from the
										// remaining bulge, or a copy of the first entry when there
										// is none.
										if (dSplxPos.Count != dBulge.Count)
										{
											if (dBulgeFactor != 0)
											{
												if (dSplxPos.Count > 1 && dSplyPos.Count > 1)
												{
													double dAlffa = 4 * Math.Atan(dBulgeFactor);
													double dTempX = dSplxPos[dSplxPos.Count - 1];
													double dTempY = dSplyPos[dSplyPos.Count - 1];
													double dTempX2 = dSplxPos[dSplxPos.Count - 2];
													double dTempY2 = dSplyPos[dSplyPos.Count - 2];
													double dTempR = Math.Sqrt((((dTempX - dTempX2) * (dTempX - dTempX2)) + (dTempY - dTempY2) * (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
													if (Math.Abs(dAlffa) > Math.PI)
														dTempR = -1 * dTempR;
													dAlffa = dAlffa * 180 / Math.PI;
													dBulge.Add(dAlffa);
													dBulgeY.Add(dTempR);
												}
												else
												{
													dBulge.Add(0);
													dBulgeY.Add(0);
												}
											}
											else
											{
												dBulge.Add(dBulge[0]);
												dBulgeY.Add(dBulgeY[0]);
											}
										}
									}
								}
								// Fit points become DoublePointXYZ values, with Y and Z 0 when
								// those lists are shorter than X.
								vFitPoints = null;
								if (dFitX.Count > 0)
								{
									vFitPoints = new List<DoublePointXYZ>();
									for (int iCt = 0; iCt < dFitX.Count; iCt++)
									{
										DoublePointXYZ vTemp;
										if (dFitY.Count > iCt && dFitZ.Count > iCt)
											vTemp = new DoublePointXYZ(dFitX[iCt], dFitY[iCt], dFitZ[iCt]);
										else
											vTemp = new DoublePointXYZ(dFitX[iCt], 0, 0);
										vFitPoints.Add(vTemp);
									}
									// A spline with only fit points is output as a SplineFit
									// object without SplinePoints, running from the first to the
									// last fit point.
									if (dSplxPos.Count == 0)
									{
										totalsplinecount+=dSplxPos.Count;
										Spline = new GraphObject("SplineFit", DxfItemType.Spline);
										Spline.Handle = sSpHandle;
										Spline.ColorIndex = iSplineT;
										Spline.Layer = sSplineLayer;
										Spline.LineWidth = dSpLineWidth;
										Spline.StartPoint.X = dFitX[0];
										Spline.StartPoint.Y = dFitY[0];
										Spline.EndPoint.X = dFitX[dFitX.Count - 1];
										Spline.EndPoint.Y = dFitY[dFitY.Count - 1];
										Spline.CenterPoint = Spline.StartPoint;
										Spline.SplinePoints = null;
										if (dKnotPoints.Count == 0)
											dKnotPoints = null;
										// An empty knot list is passed as null.
										Spline.SplineDef = new SplineProperty(iDegr, iKnotValueCt, iControlPointCt, iKnotPointCt, bflagClosed, vFitPoints, dKnotPoints);
										if (verRead == DxfConverterVersion.V15X ||
											sSectionType == "Entities")
										{
											if (sSectionType != "Entities")
												bGetHasDxfBlocks = true;
											if (!LayerList[Spline.Layer].Off && Spline.ColorIndex > -1)
												list.Add(Transform(Spline, TransStruct));
										}
										else
										{
											BlockObjectList.Add(Spline);
											bGetHasDxfBlocks = true;
										}
									}
								}
								// A spline with control points becomes one object whose
								// SplinePoints hold each control point with its bulge radius and
								// angle; fit points, when present, go into SplineDef as well. Each
								// control point needs a Z value, as the Z list is indexed like X
								// and Y.
								if (dSplxPos.Count > 0)
								{
									totalsplinecount+=dSplxPos.Count;
									Spline = new GraphObject("Spline", DxfItemType.Spline);
									Spline.Handle = sSpHandle;
									Spline.ColorIndex = iSplineT;
									Spline.Layer = sSplineLayer;
									Spline.LineWidth = dSpLineWidth;
									Spline.StartPoint.X = dSplxPos[0];
									Spline.StartPoint.Y = dSplyPos[0];
									Spline.EndPoint.X = dSplxPos[dSplxPos.Count - 1];
									Spline.EndPoint.Y = dSplyPos[dSplyPos.Count - 1];
									Spline.CenterPoint = Spline.StartPoint;
									Spline.SplinePoints = new List<SplinePointsItem>();
									SplinePointsItem oNewSplPoint;
									// Each control point carries X, Y and Z with the bulge radius
									// and angle stored at the same index.
									for (int iCt = 0; iCt < dSplxPos.Count; iCt++)
									{
										oNewSplPoint = new SplinePointsItem();
										oNewSplPoint.PointX = dSplxPos[iCt];
										oNewSplPoint.PointY = dSplyPos[iCt];
										oNewSplPoint.PointZ = dSplzPos[iCt];
										oNewSplPoint.Radius = dBulgeY[iCt];
										oNewSplPoint.Alpha = dBulge[iCt];
										Spline.SplinePoints.Add(oNewSplPoint);
									}
									Spline.SplineDef = new SplineProperty(iDegr, iKnotValueCt, iControlPointCt, iKnotPointCt, bflagClosed, vFitPoints, dKnotPoints);
									if (verRead == DxfConverterVersion.V15X ||
										sSectionType == "Entities")
									{
										if (sSectionType != "Entities")
											bGetHasDxfBlocks = true;
										// break leaves the switch, so a hidden spline is not
										// added.
										if (LayerList[Spline.Layer].Off || Spline.ColorIndex <= -1) break;
										list.Add(Transform(Spline, TransStruct));
									}
									else
									{
										BlockObjectList.Add(Spline);
										bGetHasDxfBlocks = true;
									}
								}
							}
							break;
						#endregion
						#region LEADER
						// LEADER: each code 10 and 20 adds a vertex, code 76 gives the expected
						// vertex count, and code 71 the arrowhead flag, 1 by default.
						case "LEADER":
							{
								GraphObject Leader = new GraphObject("Leader", DxfItemType.Leader);
								Leader.Layer = "";
								List<double> porigX = new List<double>();
								List<double> porigY = new List<double>();
								List<double> pEndX = new List<double>();
								int iVertNum = -1;
								int iDimension = 1;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 3:
												if (verRead == DxfConverterVersion.V15X)
													Leader.FontName = strCode;
												break;
											case 4:
												break;
											case 5:
												Leader.Handle = strCode;
												break;
											case 6:
												Leader.Text = strCode;
												break;
											case 7:
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												Leader.Layer = strCode;
												// The layer's default color is taken only when it is
												// not negative.
												if (LayerList.ContainsKey(Leader.Layer) && LayerList[Leader.Layer].DefaultColorIndex > -1)
													Leader.ColorIndex = LayerList[Leader.Layer].DefaultColorIndex;
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.StartPoint.X = Convert.ToDouble(strCode);
												// Each code 10 updates StartPoint and appends the
												// vertex X; the matching code 20 appends Y.
												porigX.Add(Leader.StartPoint.X);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.StartPoint.Y = Convert.ToDouble(strCode);
												porigY.Add(Leader.StartPoint.Y);
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												pEndX.Add(Convert.ToDouble(strCode));
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.EndPoint.X = Convert.ToDouble(strCode);
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.EndPoint.Y = Convert.ToDouble(strCode);
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = (double)Convert.ToDouble(strCode);
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = (double)Convert.ToDouble(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Leader.Layer))
														if (LayerList[Leader.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Leader.Layer].DefaultColorIndex;
													Leader.ColorIndex = Math.Abs(iNumber);
												}
												catch 
												{
													Leader.ColorIndex = -2;
												}
												break;
											case 70:
												CMath.IntBits oTypeFlag = new CMath.IntBits(Convert.ToInt32(strCode.Replace(" ", "")));
												if (oTypeFlag[0])
												{
													break;
												}
												break;
											case 71:
												if (verRead <= 0) 
													break;
												// The arrowhead flag is read only when the mode
												// value is above 0; 1 draws the arrow.
												iDimension = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 76:
												// Expected number of vertices; -1 means none was
												// given.
												iVertNum = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 210:
												Leader.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Leader.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Leader.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Leader.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Leader.ExDir3 = dNumber;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Counted once per leader, before any validation.
								leadercount++;
								// With a vertex count, the leader is dropped unless its X and Y
								// vertex lists both hold exactly that many entries; then each
								// consecutive vertex pair becomes one output segment, so n
								// vertices give n - 1 segments.
								if (iVertNum > -1)
								{
									if (porigX.Count != porigY.Count || iVertNum != porigX.Count) break;
									int iCt = 0;
									while (iCt + 1 < iVertNum)
									{
										Leader.StartPoint.X = porigX[iCt];
										Leader.StartPoint.Y = porigY[iCt];
										iCt++;
										Leader.EndPoint.X = porigX[iCt];
										Leader.EndPoint.Y = porigY[iCt];
										Leader.CenterPoint.X = (Leader.StartPoint.X + Leader.EndPoint.X) / 2;
										Leader.CenterPoint.Y = (Leader.StartPoint.Y + Leader.EndPoint.Y) / 2;
										if (verRead == DxfConverterVersion.V15X ||
											sSectionType == "Entities")
										{
											if (sSectionType != "Entities")
												bGetHasDxfBlocks = true;
											// Segments are output only when the layer is known and
											// on; a color of -1 still passes.
											if (LayerList.ContainsKey(Leader.Layer) && 
												!LayerList[Leader.Layer].Off &&
												Leader.ColorIndex >= -1)
												list.Add(Transform(Leader, TransStruct));
										}
										else
										{
											BlockObjectList.Add(Leader);
											bGetHasDxfBlocks = true;
										}
										// The arrowhead goes on the first segment only, with its
										// tip at the first vertex.
										if (iDimension == 1 && iCt == 1)
										{
											GraphObject Arrow = (GraphObject)Leader.Clone();
											Arrow.Name = "Solid";
											Arrow.Type = DxfItemType.Solid;
											// Direction of the first segment in degrees from its
											// slope: atan(dy / dx), or 90 for a vertical segment,
											// with 180 added when dy is negative and 360 when the
											// result is still negative. Segment (0,0) to (1,1)
											// gives 45.
											double dArrowAngle = Arrow.EndPoint.X - Arrow.StartPoint.X;
											if (dArrowAngle != 0)
											{
												dArrowAngle = (Arrow.EndPoint.Y - Arrow.StartPoint.Y) / dArrowAngle;
												dArrowAngle = Math.Atan(dArrowAngle) / Math.PI * 180;
											}
											else
												dArrowAngle = 90;
											if (Arrow.EndPoint.Y - Arrow.StartPoint.Y < 0)
												dArrowAngle += 180;
											if (dArrowAngle < 0)
												dArrowAngle += 360;
											// Fixed arrow size in drawing units, length 0.18 and
											// width 0.06. The base center sits 0.18 along the
											// segment from the tip; at 45 degrees that is about
											// (0.127, 0.127) from the tip.
											double dArrowLength = 0.18;
											double dArrowWidth = 0.06;
											double dArrowBaseX = Arrow.StartPoint.X + dArrowLength * Math.Cos(dArrowAngle / 180 * Math.PI);
											double dArrowBaseY = Arrow.StartPoint.Y + dArrowLength * Math.Sin(dArrowAngle / 180 * Math.PI);
											// Half-width offset perpendicular to the segment, at
											// the direction plus 90 degrees; at 45 degrees it is
											// about (-0.021, 0.021), giving the two back corners
											// on either side of the base center.
											double dArrowHalfY = dArrowWidth / 2 * Math.Sin((dArrowAngle + 90) / 180 * Math.PI);
											double dArrowHalfX = dArrowWidth / 2 * Math.Cos((dArrowAngle + 90) / 180 * Math.PI);
											// The triangle is kept as three fit points with Z 0 on
											// a Solid cloned from the leader, so it inherits
											// layer, color and handle.
											Arrow.SplineDef.FitNum = 3;
											Arrow.SplineDef.FitPoints = new List<DoublePointXYZ>(3);
											Arrow.SplineDef.FitPoints.Add(new DoublePointXYZ(Arrow.StartPoint.X, Arrow.StartPoint.Y, 0));
											Arrow.SplineDef.FitPoints.Add(new DoublePointXYZ(dArrowBaseX + dArrowHalfX, dArrowBaseY + dArrowHalfY, 0));
											Arrow.SplineDef.FitPoints.Add(new DoublePointXYZ(dArrowBaseX - dArrowHalfX, dArrowBaseY - dArrowHalfY, 0));
											if (verRead == DxfConverterVersion.V15X ||
												sSectionType == "Entities")
											{
												if (sSectionType != "Entities")
													bGetHasDxfBlocks = true;
												if (LayerList.ContainsKey(Arrow.Layer) &&
													!LayerList[Arrow.Layer].Off &&
													Arrow.ColorIndex >= -1)
													list.Add(Transform(Arrow, TransStruct));
											}
											else
											{
												BlockObjectList.Add(Arrow);
												bGetHasDxfBlocks = true;
											}
										}
									}
								}
								else
								{
									// Without a vertex count the leader is output as one object
									// from its last start and end values, unless the layer is
									// unknown or off or the color is below -1.
									if (verRead == DxfConverterVersion.V15X ||
										sSectionType == "Entities")
									{
										if (sSectionType != "Entities")
											bGetHasDxfBlocks = true;
										if (!LayerList.ContainsKey(Leader.Layer) ||
											 LayerList[Leader.Layer].Off ||
											Leader.ColorIndex < -1) break;
										list.Add(Transform(Leader, TransStruct));
									}
									else
									{
										BlockObjectList.Add(Leader);
										bGetHasDxfBlocks = true;
									}
								}
							}
							break;
						#endregion
						#region MULTILEADER
						// MULTILEADER yields a leader and, when it has text, an MTEXT object
						// sharing handle, layer and color. Each code 30 closes a vertex from the
						// 10 and 20 values before it; codes 12 and 22 place the text and code 304
						// gives it.
						case "MULTILEADER":
							{
								GraphObject Leader = new GraphObject("MLeader", DxfItemType.Leader);
								GraphObject TextLeader = new GraphObject("MTEXT", DxfItemType.Text);
								TextLeader.TextAlign = tJustification.LeftTop;
								Leader.Layer = "";
								int iStart =0;
								int iENd=0;
								List<double> pOrigX = new List<double>();
								List<double> pOrigY = new List<double>();
								List<double> pOrigZ = new List<double>();
								int iVertNum = -1;
								double dTmpX = 0;
								double dTmpY = 0;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 5:
												Leader.Handle = strCode;
												TextLeader.Handle = strCode;
												break;
											case 6:
												Leader.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												Leader.Layer = strCode;
												if (LayerList.ContainsKey(Leader.Layer) && LayerList[Leader.Layer].DefaultColorIndex > -1)
													Leader.ColorIndex = LayerList[Leader.Layer].DefaultColorIndex;
												TextLeader.Layer = Leader.Layer;
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.StartPoint.X = Convert.ToDouble(strCode);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.StartPoint.Y = Convert.ToDouble(strCode);
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												// A point whose X and Y both equal 1 is not recorded
												// as a vertex.
												if (Leader.StartPoint.X == Leader.StartPoint.Y && Leader.StartPoint.X == 1)
													break;
												pOrigX.Add(Leader.StartPoint.X);
												pOrigY.Add(Leader.StartPoint.Y);
												pOrigZ.Add(dNumber);
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.EndPoint.X = Convert.ToDouble(strCode);
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												Leader.EndPoint.Y = Convert.ToDouble(strCode);
												break;
											case 12:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												TextLeader.StartPoint.X = Convert.ToDouble(strCode);
												TextLeader.EndPoint.X = TextLeader.StartPoint.X;
												TextLeader.CenterPoint.X = TextLeader.StartPoint.X;
												break;
											case 22:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												TextLeader.StartPoint.Y = Convert.ToDouble(strCode);
												TextLeader.EndPoint.Y = TextLeader.StartPoint.Y;
												TextLeader.CenterPoint.Y = TextLeader.StartPoint.Y;
												break;
											case 13:
											case 31:
											case 40:
											case 44:
											case 140:
											case 145:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dTmpY = Convert.ToDouble(strCode);
												// Text height, rotation and width apply only while
												// codes 290 and 291 have not both been read as
												// nonzero; dTmpY and dTmpX still take the values.
												if (iStart != 0 && iENd != 0)
													break;
												TextLeader.TextHeight = dTmpY;
												break;
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												if (iStart != 0 && iENd != 0)
													break;
												TextLeader.TextRotate = Convert.ToDouble(strCode);
												break;
											case 43:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dTmpX = Convert.ToDouble(strCode);
												if (iStart != 0 && iENd != 0)
													break;
												TextLeader.LineWidth = dTmpX;
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(Leader.Layer))
														if (LayerList[Leader.Layer].DefaultColorIndex > -1)
															iNumber = LayerList[Leader.Layer].DefaultColorIndex;
													Leader.ColorIndex = Math.Abs(iNumber);
													// The text takes the leader's color; a parse failure
													// marks only the leader with -2.
													TextLeader.ColorIndex = Leader.ColorIndex;
												}
												catch  
												{
													Leader.ColorIndex = -2;
												}
												break;
											case 171:
												strCode = strCode.Replace(" ", "");
												iNumber = Convert.ToInt32(strCode);
												// Only the value 2 changes the text alignment, to
												// CenterTop; otherwise it stays LeftTop.
												if (iNumber != 2) break;
												TextLeader.TextAlign = tJustification.CenterTop;
												break;
											case 175:
												strCode = strCode.Replace(" ", "");
												iNumber = Convert.ToInt32(strCode);
												break;
											case 290:
												iStart = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 291:
												iENd = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 304:
												// Only the first code 304 value becomes the text.
												if (TextLeader.Text.Length != 0) break;
												TextLeader.Text = strCode;
												break;
										}
									}
								} while (iReadCode > 0);
								// Text is output with the same section rule and counted as text,
								// independent of the leader's own checks.
								if (TextLeader.Text.Length > 0)
								{
									if (verRead == DxfConverterVersion.V15X ||
										sSectionType == "Entities")
									{
										textcount++;
										if (sSectionType != "Entities")
											bGetHasDxfBlocks = true;
										if (LayerList.ContainsKey(TextLeader.Layer) && 
											!LayerList[TextLeader.Layer].Off &&
											TextLeader.ColorIndex >= -1) 
											list.Add(Transform(TextLeader, TransStruct));
									}
									else
									{
										BlockObjectList.Add(TextLeader);
										bGetHasDxfBlocks = true;
									}
								}
								// Without an explicit count, the number of gathered vertices is
								// used, so the length check below always passes in that case.
								if (iVertNum == -1 && pOrigX.Count > 0) iVertNum = pOrigX.Count;
								leadercount++;
								if (iVertNum > -1)
								{
									// A mismatch between count and vertices drops the leader
									// lines; the text above was already handled.
									if (pOrigX.Count != pOrigY.Count || iVertNum != pOrigX.Count) break;
									int iCt = 0;
									while (iCt + 1 < iVertNum)
									{
										Leader.StartPoint.X = pOrigX[iCt];
										Leader.StartPoint.Y = pOrigY[iCt];
										iCt++;
										Leader.EndPoint.X = pOrigX[iCt];
										Leader.EndPoint.Y = pOrigY[iCt];
										Leader.CenterPoint.X = (Leader.StartPoint.X + Leader.EndPoint.X) / 2;
										Leader.CenterPoint.Y = (Leader.StartPoint.Y + Leader.EndPoint.Y) / 2;
										if (verRead == DxfConverterVersion.V15X ||
											sSectionType == "Entities")
										{
											if (sSectionType != "Entities")
												bGetHasDxfBlocks = true;
											if (LayerList.ContainsKey(Leader.Layer) && 
												!LayerList[Leader.Layer].Off &&
												Leader.ColorIndex >= -1)
												list.Add(Transform(Leader, TransStruct));
										}
										else
										{
											BlockObjectList.Add(Leader);
											bGetHasDxfBlocks = true;
										}
									}
								}
								else
								{
									if (verRead == DxfConverterVersion.V15X ||
										sSectionType == "Entities")
									{
										if (sSectionType != "Entities")
											bGetHasDxfBlocks = true;
										if (!LayerList.ContainsKey(Leader.Layer) ||
											LayerList[Leader.Layer].Off ||
											Leader.ColorIndex < -1) break;
										list.Add(Transform(Leader, TransStruct));
									}
									else
									{
										BlockObjectList.Add(Leader);
										bGetHasDxfBlocks = true;
									}
								}
							}
							break;
						#endregion
						#region DIMENSION
						// DIMENSION places the block named by code 2, which must already be in
						// BlockList. The handle from code 5 prefixes the copies' handles, and a
						// positive dimension color replaces a copy color of 0. Copies keep the
						// block's coordinates: they are not moved, scaled or rotated.
						case "DIMENSION":
							{
								string sDimBlockName = "";
								string sBlockOwner = "";
								string sDimLayer = "";
								int iDimColor = -1;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 2:
												sDimBlockName = strCode;
												break;
											case 5:
												sBlockOwner = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												sDimLayer = strCode;
												try
												{
													if (LayerList.ContainsKey(sDimLayer))
														iDimColor = LayerList[sDimLayer].DefaultColorIndex;
													else
														iDimColor = (int)ColorIndex.White;
												}
												catch
												{
													iDimColor = (int)ColorIndex.White;
												}
												break;
											case 10:
											case 20:
											case 30:
											case 11:
											case 21:
											case 31:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(sDimLayer))
														if (LayerList[sDimLayer].DefaultColorIndex > -1)
															iNumber = LayerList[sDimLayer].DefaultColorIndex;
													iDimColor = Math.Abs(iNumber);
												}
												catch 
												{
													iDimColor = -2;
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Skipped when the mode value is 0 or lower or the block is
								// unnamed or unknown.
								if (verRead <= 0 ||
									sDimBlockName == null ||
									sDimBlockName.Length <= 0 ||
									!BlockList.ContainsKey(sDimBlockName)) break;
								int iNext = BlockList.IndexOfKey(sDimBlockName);
								foreach (GraphObject entItem in BlockList.Values[iNext])
								{
									// Each block object is cloned so the stored block stays
									// unchanged.
									GraphObject NewPoint = (GraphObject)entItem.Clone();
									if (sSectionType == "Entities")
									{
										// In the entities section the "Block_" prefix is removed
										// so the copy uses its drawing layer; inside a block the
										// prefix is ensured.
										if (NewPoint.Layer.Length > 6)
										{
											if (NewPoint.Layer.Substring(0, 6) == "Block_")
												NewPoint.Layer = NewPoint.Layer.Remove(0, 6);
										}
									}
									else
									{
										if (NewPoint.Layer.Length < 6 || NewPoint.Layer.Substring(0, 6) != "Block_")
											NewPoint.Layer = "Block_" + NewPoint.Layer;
									}
									NewPoint.Handle = sBlockOwner + "-" + NewPoint.Handle;
									// Only copies with color 0 take the dimension's color.
									if (iDimColor > 0 && NewPoint.ColorIndex == 0)
										NewPoint.ColorIndex = iDimColor;
									// Counted by type as insert copies are, with hatch pieces
									// counted once at PolyIndex 0.
									if (sSectionType == "Entities")
									{
										if (NewPoint.Type == DxfItemType.Solid) { soliden_count++; }
										else if (NewPoint.Type == DxfItemType.Line)
										{
											if (NewPoint.PolyIndex > -1)
											{
												if (NewPoint.PolyIndex == 0)
													hatchcount++;
											}
											else linecount++;
										}
										else if (NewPoint.Type == DxfItemType.Arc ||
											NewPoint.Type == DxfItemType.Circle)
										{
											if (NewPoint.PolyIndex > -1)
											{
												if (NewPoint.PolyIndex == 0)
													hatchcount++;
											}
											else circlecount++;
										}
										else if (NewPoint.Type == DxfItemType.Ellipse) { ellipsecount++; }
										else if (NewPoint.Type == DxfItemType.Leader) { leadercount++; }
										else if (NewPoint.Type == DxfItemType.Polyline ||
											NewPoint.Type == DxfItemType.Polyarc) { polylinecount++; }
										else if (NewPoint.Type == DxfItemType.Point) { pointcount++; }
										else if (NewPoint.Type == DxfItemType.Text) { textcount++; }
										else if (NewPoint.Type == DxfItemType.Solid)
										{
											soliden_count++;
										}
										else if (NewPoint.Type == DxfItemType.Spline ||
											NewPoint.Type == DxfItemType.SplineArc) { splinecount++; }
										else if (NewPoint.Type == DxfItemType.SplinePoint ||
											NewPoint.Type == DxfItemType.SplinePoint2) { totalsplinecount++; }
										else if (NewPoint.Type == DxfItemType.Hatch)
										{
											hatchcount++;
										}
										list.Add(Transform(NewPoint,TransStruct));
									}
									else
									{
										BlockObjectList.Add(NewPoint);
									}
								}
							}
							break;
						#endregion
						#region HATCH
						// HATCH: boundary paths come either as polylines with bulges or as edge
						// lists. Polyline paths are cut into per-segment Hatch objects; edge paths
						// become one summary Hatch object whose SplinePoints and SplineDef
						// describe every edge.
						case "HATCH":
							{
								GraphObject Hatch;
								Hatch = new GraphObject();
								// Boundary path type flags from code 92; bit 1 marks a polyline
								// path and forces every edge type to 0.
								CMath.IntBits oPatFlag = new IntBits(0);
								List<double> oEdgeRadius = new List<double>();
								List<DoublePoint> oEdgeStart = new List<DoublePoint>();
								List<DoublePoint> oEdgeEnd = new List<DoublePoint>();
								List<DoublePoint> oEdgeAngles = new List<DoublePoint>();
								List<DoublePoint> oSeedPoints = new List<DoublePoint>();
								// One vertex list per polyline path, with the matching bulge list
								// at the same index in oPatLineBulge.
								List<List<DoublePoint>> oPatLine = new List<List<DoublePoint>>();
								List<List<double>> oPatLineBulge = new List<List<double>>();
								List<double> oBulges = new List<double>();
								List<DoublePoint> oPolyPoints = new List<DoublePoint>();
								List<bool> oEdgeCcw = new List<bool>();
								List<int> oEdgeTypes = new List<int>();
								List<double> oSplX = new List<double>();
								List<double> oSplY = new List<double>();
								List<double> oSplZ = new List<double>();
								List<double> oFitX = new List<double>();
								List<double> oFitY = new List<double>();
								List<double> oFitZ = new List<double>();
								List<double> oSplAlpha = new List<double>();
								List<double> oSplRadius = new List<double>();
								List<double> oSplKnots = new List<double>();
								double dSplBulge = 0;
								int iSplCtrlCt = 0;
								int iSplFitCt = 0;
								int iSplKnotCt = 0;
								double dTempPosX = 0;
								double dPatAngle = 0;
								// Current edge kind from code 72: 0 for polyline vertices, 1 to 3
								// for line and arc edges, 4 for spline edges, and -1 before any
								// path and after code 98, when coordinates are seed points.
								int iEdgeType = -1;
								int iSolidFill = -1;
								int iPathCt = -1;
								string sHatchLayer = "";
								// The first 10 and 20 pair of a hatch is its elevation point,
								// stored in StartPoint; after it, code 10 X values wait in
								// dTempPosX for their Y.
								bool bElevation = true;
								do
								{

									iReadCode = ReadCode(sr);
									strCode = sr.ReadLine();
									int iNumber;
									double dNumber;
									if (iReadCode > 0)
									{
										switch (iReadCode)
										{
											case 2:
												Hatch.Name = strCode;
												break;
											case 5:
												Hatch.Handle = strCode;
												break;
											case 6:
												Hatch.Text = strCode;
												break;
											case 8:
												if (bIsBlock)
												{
													strCode = "Block_" + strCode;
													if (!LayerList.ContainsKey(strCode))
													{
														LayerProperties newLayer = new LayerProperties(false);
														newLayer.Name = strCode;
														LayerList.Add(strCode, newLayer);
													}
												}
												sHatchLayer = strCode;
												Hatch.Layer = strCode;
												try
												{
													if (LayerList.ContainsKey(sHatchLayer))
														Hatch.ColorIndex = LayerList[sHatchLayer].DefaultColorIndex;
													else
														Hatch.ColorIndex = (int)ColorIndex.White;
												}
												catch
												{
													Hatch.ColorIndex = (int)ColorIndex.White;
												}
												break;
											case 10:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												// After the elevation point the X only waits for its
												// Y; for spline edges it also joins the control X
												// list at once.
												if (bElevation)
													Hatch.StartPoint.X = dNumber;
												else
													dTempPosX = dNumber;
												if (iEdgeType == 4)
													oSplX.Add(dNumber);
												break;
											case 20:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												if (bElevation)
												{
													Hatch.StartPoint.Y = dNumber;
													bElevation = false;
													break;
												}
												// Below edge type 1 the pair is a polyline vertex
												// for type 0 or a seed point for type -1.
												if (iEdgeType < 1)
												{
													if (iEdgeType == 0)
														oPolyPoints.Add(new DoublePoint(dTempPosX, dNumber));
													else
														oSeedPoints.Add(new DoublePoint(dTempPosX, dNumber));
													break;
												}
												// Spline edge control points take a bulge with the
												// polyline formula when one is pending and a
												// previous point exists.
												if (iEdgeType == 4)
												{
													oSplY.Add(dNumber);
													if (dSplBulge != 0 && oSplX.Count > 1 && oSplY.Count > 1)
													{
														double dAlffa = 4 * Math.Atan(dSplBulge);
														double dTempX = oSplX[oSplX.Count - 1];
														double dTempY = oSplY[oSplY.Count - 1];
														double dTempX2 = oSplX[oSplX.Count - 2];
														double dTempY2 = oSplY[oSplY.Count - 2];
														double dTempR = Math.Sqrt((((dTempX - dTempX2) * (dTempX - dTempX2)) + (dTempY - dTempY2) * (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dAlffa))));
														if (Math.Abs(dAlffa) > Math.PI)
															dTempR = -1 * dTempR;
														dAlffa = dAlffa * 180 / Math.PI;
														oSplAlpha.Add(dAlffa);
														oSplRadius.Add(dTempR);
													}
													else
													{
														oSplAlpha.Add(0);
														oSplRadius.Add(0);
													}
													break;
												}
												// For line and arc edges the pair is the edge start,
												// or the arc center for types 2 and 3; those also
												// get a placeholder end so the end list keeps one
												// entry per edge.
												oEdgeStart.Add(new DoublePoint(dTempPosX, dNumber));
												if (iEdgeType == 2 || iEdgeType == 3)
													oEdgeEnd.Add(new DoublePoint(dTempPosX, dNumber));
												break;
											case 30:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												break;
											case 11:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dTempPosX = Convert.ToDouble(strCode);
												break;
											case 21:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												// The per-edge lists stay aligned with oEdgeStart: a
												// value is appended when its list is one entry short
												// and otherwise overwrites the last entry, replacing
												// a placeholder. An end read here also appends
												// radius 0, zero angles and false for
												// counterclockwise.
												if (oEdgeEnd.Count + 1 == oEdgeStart.Count)
													oEdgeEnd.Add(new DoublePoint(dTempPosX, dNumber));
												else
													oEdgeEnd[oEdgeEnd.Count - 1] = new DoublePoint(dTempPosX, dNumber);
												oEdgeRadius.Add(0);
												oEdgeAngles.Add(new DoublePoint());
												oEdgeCcw.Add(false);
												break;
											case 40:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												if (iEdgeType == 4)
												{
													oSplKnots.Add(dNumber);
													break;
												}
												// Arc radius or, for an elliptic edge, the value
												// that overwrites the 0 appended with its end; for
												// spline edges a knot value.
												if (oEdgeRadius.Count + 1 == oEdgeStart.Count)
													oEdgeRadius.Add(dNumber);
												else
													oEdgeRadius[oEdgeRadius.Count - 1] = dNumber;
												break;
											case 41:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												break;
											case 42:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Spline edges keep one pending bulge; other paths
												// collect bulges in vertex order.
												if (iEdgeType == 4)
													dSplBulge = Convert.ToDouble(strCode);
												else
													oBulges.Add(Convert.ToDouble(strCode));
												break;
											case 50:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// The start angle waits in dTempPosX until the end
												// angle from code 51 arrives.
												dTempPosX = Convert.ToDouble(strCode);
												break;
											case 51:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												dNumber = Convert.ToDouble(strCode);
												// Start and end angle of an arc edge are kept
												// together as the X and Y of a DoublePoint.
												if (oEdgeAngles.Count + 1 == oEdgeStart.Count)
													oEdgeAngles.Add(new DoublePoint(dTempPosX, dNumber));
												else
													oEdgeAngles[oEdgeAngles.Count - 1] = new DoublePoint(dTempPosX, dNumber);
												break;
											case 52:
											case 53:
												if (decimalsep != '.')
													strCode = strCode.Replace('.', decimalsep);
												if (decimalsep != ',')
													strCode = strCode.Replace(',', decimalsep);
												// Whichever of codes 52 and 53 is read last is kept
												// as the pattern angle.
												dPatAngle = Convert.ToDouble(strCode);
												break;
											case 62:
												try
												{
													strCode = strCode.Replace(" ", "");
													iNumber = Convert.ToInt32(strCode);
													if (iNumber == 256 && LayerList.ContainsKey(sHatchLayer))
														if (LayerList[sHatchLayer].DefaultColorIndex > -1)
															iNumber = LayerList[sHatchLayer].DefaultColorIndex;
													Hatch.ColorIndex = Math.Abs(iNumber);
												}
												catch
												{
													Hatch.ColorIndex = -2;
												}
												break;
											case 70:
												// 1 means solid fill and is passed as the closed
												// flag of each SplineDef.
												iSolidFill = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 71:
											case 74:
											case 75:
											case 76:
											case 77:
											case 78:
											case 94:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												break;
											case 72:
												iEdgeType = Convert.ToInt32(strCode.Replace(" ", ""));
												// Polyline paths force type 0, so their coordinate
												// pairs land in oPolyPoints whatever code 72 held.
												if (oPatFlag[1])
													iEdgeType = 0;
												oEdgeTypes.Add(iEdgeType);
												break;
											case 73:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												// Counterclockwise flag for arc edges, kept aligned
												// with the edge starts like the other per-edge
												// lists.
												if (iEdgeType == 2 || iEdgeType == 3)
												{
													if (oEdgeCcw.Count + 1 == oEdgeStart.Count)
														oEdgeCcw.Add(iNumber == 1);
													else
														oEdgeCcw[oEdgeCcw.Count - 1] = iNumber == 1;
												}
												break;
											case 91:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												// Number of boundary paths: presets capacities and
												// also flushes any polyline vertices and bulges
												// still pending.
												if (oPatLine.Capacity < iNumber)
												{
													oPatLine.Capacity = iNumber;
													oPatLineBulge.Capacity = iNumber;
												}
												if (oPolyPoints != null && oPolyPoints.Count > 0)
													oPatLine.Add(oPolyPoints);
												if (oBulges != null && oBulges.Count > 0)
													oPatLineBulge.Add(oBulges);
												break;
											case 92:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												// Path type flags of the coming path; bit 1 decides
												// at code 72 whether its pairs are polyline
												// vertices.
												oPatFlag.IntNumber = iNumber;
												break;
											// For polyline paths the count restarts the vertex and
											// bulge lists; otherwise it is the edge count of a new
											// path and presets the capacity of every per-edge
											// list.
											case 93:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iEdgeType == 0)
												{
													if (oPolyPoints == null)
														oPolyPoints = new List<DoublePoint>();
													else
														oPolyPoints.Clear();
													oPolyPoints.Capacity = iNumber;
													oBulges.Clear();
													oBulges.Capacity = iNumber;
													break;
												}
												iPathCt++;
												try
												{
													oEdgeStart.Capacity = iNumber;
													oEdgeEnd.Capacity = iNumber;
													oEdgeRadius.Capacity = iNumber;
													oEdgeAngles.Capacity = iNumber;
													oEdgeCcw.Capacity = iNumber;
													oEdgeTypes.Capacity = iNumber;
												}
												catch
												{
												}
												break;
											case 95:
												iSplKnotCt = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iSplKnotCt > 0 && oSplKnots.Count == 0)
													oSplKnots.Capacity = iSplKnotCt;
												break;
											case 96:
												iSplCtrlCt = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iSplCtrlCt > 0 && oSplX.Count == 0)
												{
													oSplX.Capacity = iSplCtrlCt + 1;
													oSplY.Capacity = iSplCtrlCt + 1;
													oSplZ.Capacity = iSplCtrlCt + 1;
													oSplAlpha.Capacity = iSplCtrlCt + 1;
													oSplRadius.Capacity = iSplCtrlCt + 1;
												}
												break;
											case 97:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												if (iEdgeType == 4)
												{
													// For spline edges the value is the fit point count
													// and only presets capacity.
													iSplFitCt = iNumber;
													if (iSplFitCt > 0 && oFitX.Count == 0)
													{
														oFitX.Capacity = iSplFitCt;
														oFitY.Capacity = iSplFitCt;
														oFitZ.Capacity = iSplFitCt;
													}
													break;
												}
												// Otherwise code 97 ends a polyline path: its
												// vertices and bulges move to oPatLine and
												// oPatLineBulge and fresh lists start the next path.
												if (oPolyPoints == null || oPolyPoints.Count <= 0)
													break;
												oPatLine.Add(oPolyPoints);
												oPolyPoints = new List<DoublePoint>();
												oPatLineBulge.Add(oBulges);
												oBulges = new List<double>();
												break;
											case 98:
												iNumber = Convert.ToInt32(strCode.Replace(" ", ""));
												oSeedPoints.Capacity = iNumber;
												// Seed points follow, so the edge type returns to
												// -1.
												iEdgeType = -1;
												break;
											case 210:
												Hatch.ExDir1 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Hatch.ExDir1 = dNumber;
												}
												catch
												{
												}
												break;
											case 220:
												Hatch.ExDir2 = -2;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Hatch.ExDir2 = dNumber;
												}
												catch
												{
												}
												break;
											case 230:
												Hatch.MirX = false;
												try
												{
													if (decimalsep != '.')
														strCode = strCode.Replace('.', decimalsep);
													if (decimalsep != ',')
														strCode = strCode.Replace(',', decimalsep);
													dNumber = Convert.ToDouble(strCode);
													Hatch.ExDir3 = dNumber;
													if (dNumber < 0)
														Hatch.MirX = true;
												}
												catch
												{
												}
												break;
										}
									}
								} while (iReadCode > 0);
								// Vertices left over from the last polyline path are added here.
								if (oPolyPoints != null && oPolyPoints.Count > 0)
									oPatLine.Add(oPolyPoints);
								if (oPatLine.Count > 0)
								{
									double dBulgeAngle = 0;
									double dBulgeRadius = 0;
									for (int iPath = 0; iPath < oPatLine.Count; iPath++)
									{
										// A path whose last bulge is nonzero gets its first vertex
										// repeated, so the closing arc becomes a segment of its
										// own.
										if (oPatLineBulge[iPath].Count > 0 && oPatLineBulge[iPath][oPatLineBulge[iPath].Count - 1] != 0)
										{
											oPatLine[iPath].Add(new DoublePoint(oPatLine[iPath][0].X, oPatLine[iPath][0].Y));
											oPatLineBulge[iPath].Add(0);
										}
										// One Hatch object per segment, named Hatch_ plus the path
										// index and the hatch name, with PolyIndex counting
										// segments within the path.
										for (int iCt = 1; iCt < oPatLine[iPath].Count; iCt++)
										{
											DoublePoint Start = new DoublePoint(oPatLine[iPath][iCt - 1].X, oPatLine[iPath][iCt - 1].Y);
											DoublePoint End = new DoublePoint(oPatLine[iPath][iCt].X, oPatLine[iPath][iCt].Y);
											GraphObject Hat = new GraphObject();
											Hat.Layer = Hatch.Layer;
											Hat.Handle = Hatch.Handle;
											Hat.ColorIndex = Hatch.ColorIndex;
											Hat.CenterPoint = new DoublePoint((Start.X + End.X) / 2d, (Start.Y + End.Y) / 2d);
											Hat.MirX = Hatch.MirX;
											Hat.ExDir1 = Hatch.ExDir1;
											Hat.ExDir2 = Hatch.ExDir2;
											Hat.ExDir3 = Hatch.ExDir3;
											Hat.LineWidth = Hatch.LineWidth;
											Hat.FontName = Hatch.FontName;
											// SplineDef receives 1, the path number counted from
											// 1, the vertex count minus 2, the path count and the
											// solid fill flag.
											Hat.SplineDef = new SplineProperty(1, iPath + 1, oPatLine[iPath].Count - 2, oPatLine.Count, iSolidFill == 1, null, null);
											Hat.Name = "Hatch_" + iPath + "_" + Hatch.Name;
											Hat.Text = Hatch.Text;
											Hat.Type = DxfItemType.Hatch;
											Hat.PolyIndex = iCt - 1;
											Hat.StartPoint = Start;
											Hat.EndPoint = End;
											dBulgeAngle = 0;
											// The bulge at the segment's start vertex, index iCt -
											// 1, gives sweep and radius with the polyline formula.
											if (oPatLineBulge[iPath].Count > 0 && oPatLineBulge[iPath][iCt - 1] != 0)
											{
												dBulgeAngle = 4 * Math.Atan(oPatLineBulge[iPath][iCt - 1]);
												double dTempX = End.X;
												double dTempY = End.Y;
												double dTempX2 = Start.X;
												double dTempY2 = Start.Y;
												dBulgeRadius = Math.Sqrt((((dTempX - dTempX2) * (dTempX - dTempX2)) + (dTempY - dTempY2) * (dTempY - dTempY2)) / (2 * (1 - Math.Cos(dBulgeAngle))));
												if (Math.Abs(dBulgeAngle) > Math.PI)
													dBulgeRadius = -1 * dBulgeRadius;
												dBulgeAngle = dBulgeAngle * 180 / Math.PI;
											}
											else
											{
												dBulgeAngle = 0;
												dBulgeRadius = 0;
											}
											// Arc segments keep type Hatch but gain radius, center
											// and angles, found as for polyline arcs, including
											// the swap for clockwise sweeps.
											if (Math.Abs(dBulgeAngle) > 0)
											{
												Hat.Type = DxfItemType.Hatch;
												Hat.DeltaAngle = dBulgeAngle;
												Hat.Radius = Math.Abs(dBulgeRadius);
												Hat.CenterPoint = CalccenterPoint(Start, End, dBulgeRadius, dBulgeAngle);
												double YD = (Hat.StartPoint.Y - Hat.CenterPoint.Y) / Hat.Radius;
												if (YD > 1) YD = 1;
												if (YD < -1)
													YD = -1;
												double XD = (Hat.StartPoint.X - Hat.CenterPoint.X) / Hat.Radius;
												if (XD > 1) XD = 1;
												if (XD < -1)
													XD = -1;
												if (YD >= 0 && XD >= 0)
												{
													Hat.StartAngle = 180 * Math.Asin(YD) / Math.PI;
												}
												if (YD >= 0 && XD < 0)
												{
													Hat.StartAngle = 180 - 180 * Math.Asin(YD) / Math.PI;
												}
												if (YD < 0 && XD >= 0)
												{
													Hat.StartAngle = 360 + 180 * Math.Asin(YD) / Math.PI;
												}
												if (YD < 0 && XD < 0)
												{
													Hat.StartAngle = 180 - 180 * Math.Asin(YD) / Math.PI;
												}
												Hat.EndAngle = Hat.StartAngle + Hat.DeltaAngle;
												if (Hat.DeltaAngle < 0)
												{
													double dTempA = Hat.StartAngle;
													Hat.StartAngle = Hat.EndAngle;
													Hat.EndAngle = dTempA;
													Hat.StartPoint = End;
													Hat.EndPoint = Start;
												}
												Hat.StartAngle = RePeriod(Hat.StartAngle);
												Hat.EndAngle = RePeriod(Hat.EndAngle);
											}
											// Per-segment objects are kept only after V15X; in the
											// entities section a path counts as one hatch at its
											// first segment.
											if (verRead > DxfConverterVersion.V15X)
											{
												if (sSectionType == "Entities")
												{
													if (iCt == 1) hatchcount++;
													if (!LayerList.ContainsKey(Hatch.Layer) || 
														!LayerList[Hatch.Layer].Off &&
														Hatch.ColorIndex > -1) 
														list.Add(Transform(Hat, TransStruct));
												}
												else
												{
													BlockObjectList.Add(Hat);
													bGetHasDxfBlocks = true;
												}
											}
										}
									}
								}
								// No edge-defined path: nothing more to build.
								if (oEdgeStart.Count <= 0) break;
								// Summary object for edge paths, copying layer, handle, color,
								// extrusion and mirror state from the parsed hatch.
								GraphObject Main = new GraphObject();
								Main.Layer = Hatch.Layer;
								Main.Handle = Hatch.Handle;
								Main.ColorIndex = Hatch.ColorIndex;
								Main.MirX = Hatch.MirX;
								Main.ExDir1 = Hatch.ExDir1;
								Main.ExDir2 = Hatch.ExDir2;
								Main.ExDir3 = Hatch.ExDir3;
								Main.LineWidth = Hatch.LineWidth;
								Main.FontName = Hatch.FontName;
								Main.Name = "Hatch_" + Hatch.Name;
								Main.Text = Hatch.Text;
								Main.Type = DxfItemType.Hatch;
								
								// FitPoints, FitKnots and Pts are filled in step, one entry per
								// edge.
								List<DoublePointXYZ> FitPoints = new List<DoublePointXYZ>();
								List<double> FitKnots = new List<double>();
								List<SplinePointsItem> Pts = new List<SplinePointsItem>();
								SplinePointsItem oPtItem;
								oPtItem = new SplinePointsItem();
								int iSType =-1;
								// The bounding box starts at the first edge start.
								double dMinX = oEdgeStart[0].X;
								double dMinY = oEdgeStart[0].Y;
								double dMaxX = oEdgeStart[0].X;
								double dMaxY = oEdgeStart[0].Y;
								double dCrvA = 0;
								double dCrvB = 0;
								double dCurvR = 0;
								// For each edge the start goes into a SplinePointsItem and the
								// edge type into FitKnots as a number; edges without a type entry
								// count as type 0.
								for (int iCt = 0; iCt < oEdgeStart.Count; iCt++)
								{
									oPtItem.PointX = oEdgeStart[iCt].X;
									oPtItem.PointY = oEdgeStart[iCt].Y;
									oPtItem.PointZ = 0;
									oPtItem.Radius = 0;
									oPtItem.Alpha = 0;
									if (oEdgeTypes.Count > iCt)
										iSType = oEdgeTypes[iCt];
									else
										iSType = 0;

									DoublePoint StartPt = oEdgeStart[iCt];
									DoublePoint NewPt = oEdgeStart[iCt];
									DoublePoint oldPt = oEdgeEnd[iCt];
									if (oEdgeRadius.Count > iCt)
									{
										dCurvR = oEdgeRadius[iCt];
										if (dCurvR != 0)
										{
											dCrvA = oEdgeAngles[iCt].X;
											dCrvB = oEdgeAngles[iCt].Y;
											// Clockwise arcs, flag false, become 360 minus each
											// angle, so 0 to 90 becomes 360 to 270; an edge
											// without a flag entry keeps its angles.
											if (oEdgeCcw.Count>iCt && 
												!oEdgeCcw[iCt])
											{
												dCrvA = 360d - dCrvA;
												dCrvB = 360d - dCrvB;
											}
											// Unless the arc runs from 0 to 360, its two end
											// points are computed from the center plus the radius
											// times the cosine and sine of each angle.
											if (dCrvA != 0 || dCrvB != 360)
											{
												NewPt.X = StartPt.X + dCurvR * Math.Cos(Math.PI * dCrvA / 180d);
												NewPt.Y = StartPt.Y + dCurvR * Math.Sin(Math.PI * dCrvA / 180d);
												oldPt.X = StartPt.X + dCurvR * Math.Cos(Math.PI * dCrvB / 180d);
												oldPt.Y = StartPt.Y + dCurvR * Math.Sin(Math.PI * dCrvB / 180d);
											}
											// Mirrored hatches swap the angles and reflect each to
											// 180 minus it, as mirrored circles do.
											if (Main.MirX)
											{
												StartPt.X *= -1;
												double dTempA = dCrvA;
												dCrvA = dCrvB;
												dCrvB = dTempA;
												dCrvA = 180d - dCrvA;
												dCrvB = 180d - dCrvB;
											}
											// Radius, start angle and end angle ride in Radius,
											// Alpha and PointZ; PointZ holds an angle here, not a
											// coordinate.
											oPtItem.Radius = dCurvR;
											oPtItem.Alpha = dCrvA;
											oPtItem.PointZ = dCrvB;
										}
									}
									Pts.Add(oPtItem);
									FitKnots.Add((double)iSType);
									// Fit points hold each edge's end; elliptic edges keep the
									// stored end with the radius value in Z instead of a computed
									// point.
									if (iSType==3)
										FitPoints.Add(new DoublePointXYZ(oEdgeEnd[iCt].X, oEdgeEnd[iCt].Y, oEdgeRadius[iCt]));
									else
										FitPoints.Add(new DoublePointXYZ(oldPt.X, oldPt.Y, 0));
									// The box grows from the edge start points toward the minimum
									// and from the end points toward the maximum.
									if (dMinX > NewPt.X) dMinX = NewPt.X;
									if (dMinY > NewPt.Y) dMinY = NewPt.Y;
									if (dMaxX < oldPt.X) dMaxX = oldPt.X;
									if (dMaxY < oldPt.Y) dMaxY = oldPt.Y;
								}
								Main.StartPoint.X = dMinX;
								Main.StartPoint.Y = dMinY;
								Main.EndPoint.X = dMaxX;
								Main.EndPoint.Y = dMaxY;
								// The summary object spans that box, with the pattern angle in
								// DeltaAngle and the center at its middle.
								Main.DeltaAngle = dPatAngle;
								Main.CenterPoint.X = (Main.StartPoint.X + Main.EndPoint.X) / 2;
								Main.CenterPoint.Y = (Main.StartPoint.Y + Main.EndPoint.Y) / 2;
								Main.SplinePoints = Pts;
								// The solid fill flag becomes the closed flag, and the edge types
								// travel as the knot list.
								Main.SplineDef = new SplineProperty(0, 0, Pts.Count - 1, Pts.Count, iSolidFill == 1, FitPoints, FitKnots);
								// Not output when the mode value is 0 or lower; in the entities
								// section it counts as a hatch, then is dropped when its known
								// layer is off or its color is -1 or lower.
								if (verRead <= 0) break;
								if (sSectionType == "Entities")
								{
									hatchcount++;
									if (LayerList.ContainsKey(Hatch.Layer) && 
										(LayerList[Hatch.Layer].Off ||
										Hatch.ColorIndex <= -1)) break;
									list.Add(Transform(Main, TransStruct));
								}
								else
								{
									BlockObjectList.Add(Main);
									bGetHasDxfBlocks = true;
								}
							}
							break;
						#endregion
						// Any other keyword: one pair is read, and the top of the loop passes over
						// the rest of that entity's pairs until the next code 0.
						default:
							iReadCode = ReadCode(sr);
							strCode = sr.ReadLine();
							break;
					}
					}
					// Stops once the reader is exhausted, including when the last case consumed
					// the final pair.
					if (sr.EndOfStream)
						break;
				}
				// Normal end: the reader is closed, progress set to 1, and counts reported in
				// fixed order: point, line, polyline, circle, ellipse, spline, total spline
				// points, a slot that is always 0, text, solid, leader and hatch.
				sr.Close();
				fProgressPercent = 1;
				listElementsCt.Clear();
				listElementsCt.Add(pointcount);
				listElementsCt.Add(linecount);
				listElementsCt.Add(polylinecount);
				listElementsCt.Add(circlecount);
				listElementsCt.Add(ellipsecount);
				listElementsCt.Add(splinecount);
				listElementsCt.Add(totalsplinecount);
				listElementsCt.Add(0);
				listElementsCt.Add(textcount);
				listElementsCt.Add(soliden_count);
				listElementsCt.Add(leadercount);
				listElementsCt.Add(hatchcount);
			}
			catch
			{
			}
			finally
			{
				// Closes the reader after an exception as well; on the normal path it was already
				// closed, and closing a StreamReader again has no effect.
				if (sr != null) sr.Close();
			}
			// The list is returned even when parsing stopped early.
			return list;
		}
	}


}
