/*
 * Builds the PLC editor's toolbar element groups, deletes ladder elements through the undo engine,
 * loads and saves PLC program files, keeps the recent-files menu and runs the compile. Loading
 * runs OpenButton_Command or OpenFile, then CopyFileToPlcPlace, OpenPlcFile, LoadPlc and
 * PerformLoadPlc, which resets with newPlc and reads through PlcProgram.OpenAllLadder; after that
 * every ladder history and the undo engine are reset. Saving runs SaveButton_Command or
 * SaveAsButton_Command, then SaveImpl and SaveProcess; SaveProcess reports failure through the
 * lastSaveFailed field, which SaveImpl reads right after each call. TintButton_Command compiles
 * each ladder control in turn and collects messages in errorList, which ldc_CompileError also
 * fills. The Modified, Compiled and GoodCompile flags link these steps, and eBx_Closed sets
 * Compiled only after a good compile.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;


using TelmeDor;
using CalraDor;
using MelbeDor.Undo;
using MelbeDor.Elements;


namespace MelbeDor
{
		public partial class PlcForm : TouchForm
		{
				/// <summary>
				/// Fills the convert toolbar group with six element types. The first icon added
				/// also becomes the group's shown Icon, and every icon uses cursor type 11.
				/// </summary>
				private void CreateConvertGroup()
				{
						Icons.ToolBarIcon ic1 = new Icons.ToolBarIcon();
						ic1.MyImage = LadderImages.BINIcon;
						ic1.Elem = typeof(MelbeDor.Elements.BIN);
						ic1.Cursor_type = 11; //move
						convertGroup.iconList.Add(ic1);
						convertGroup.Icon = ic1;

						Icons.ToolBarIcon ic2 = new Icons.ToolBarIcon();
						ic2.MyImage = LadderImages.BCDIcon;
						ic2.Elem = typeof(MelbeDor.Elements.BCD);
						ic2.Cursor_type = 11; //move
						convertGroup.iconList.Add(ic2);
				
						Icons.ToolBarIcon ic3 = new Icons.ToolBarIcon();
						ic3.MyImage = LadderImages.FPFltIcon;
						ic3.Elem = typeof(MelbeDor.Elements.FPFlt);
						ic3.Cursor_type = 11; //move
						convertGroup.iconList.Add(ic3);
				
						Icons.ToolBarIcon ic4 = new Icons.ToolBarIcon();
						ic4.MyImage = LadderImages.FPFixIcon;
						ic4.Elem = typeof(MelbeDor.Elements.FPFix);
						ic4.Cursor_type = 11; //move
						convertGroup.iconList.Add(ic4);
				
						Icons.ToolBarIcon ic5 = new Icons.ToolBarIcon();
						ic5.MyImage = LadderImages.FPRad2DegIcon;
						ic5.Elem = typeof(MelbeDor.Elements.FPDeg);
						ic5.Cursor_type = 11; //move
						convertGroup.iconList.Add(ic5);

						Icons.ToolBarIcon ic6 = new Icons.ToolBarIcon();
						ic6.MyImage = LadderImages.FPDed2RadIcon;
						ic6.Elem = typeof(MelbeDor.Elements.FPRad);
						ic6.Cursor_type = 11; //move
						convertGroup.iconList.Add(ic6);
				}

				/// <summary>
				/// The tool group holds a single element type, which is also its shown icon.
				/// </summary>
				private void CreateToolGroup()
				{
						Icons.ToolBarIcon ic1 = new Icons.ToolBarIcon();
						ic1.MyImage = LadderImages.RotIcon;
						ic1.Elem = typeof(MelbeDor.Elements.Rot);
						ic1.Cursor_type = 11; //move
						toolGroup.iconList.Add(ic1);
						toolGroup.Icon = ic1;
				}

				/// <summary>
				/// Fills the subroutine group with six element types in menu order; the first one,
				/// SBS, is the group's shown icon.
				/// </summary>
				private void CreateSbsGroup()
				{
						Icons.ToolBarIcon ic1 = new Icons.ToolBarIcon();
						ic1.MyImage = LadderImages.SBSIcon;
						ic1.Elem = typeof(MelbeDor.Elements.SBS);
						ic1.Cursor_type = 11; //move
						sbsGroup.iconList.Add(ic1);
						sbsGroup.Icon = ic1;
					
						Icons.ToolBarIcon ic2 = new Icons.ToolBarIcon();
						ic2.MyImage = LadderImages.SBNIcon;
						ic2.Elem = typeof(MelbeDor.Elements.SBN);
						ic2.Cursor_type = 11; //move
						sbsGroup.iconList.Add(ic2);

						Icons.ToolBarIcon ic3 = new Icons.ToolBarIcon();
						ic3.MyImage = LadderImages.RETIcon;
						ic3.Elem = typeof(MelbeDor.Elements.RET);
						ic3.Cursor_type = 11; //move
						sbsGroup.iconList.Add(ic3);

						Icons.ToolBarIcon ic4 = new Icons.ToolBarIcon();
						ic4.MyImage = LadderImages.EndIcon;
						ic4.Elem = typeof(MelbeDor.Elements.END);
						ic4.Cursor_type = 11; //move
						sbsGroup.iconList.Add(ic4);
				
						Icons.ToolBarIcon ic5 = new Icons.ToolBarIcon();
						ic5.MyImage = LadderImages.JmpIcon;
						ic5.Elem = typeof(MelbeDor.Elements.Jmp);
						ic5.Cursor_type = 11; //move
						sbsGroup.iconList.Add(ic5);
						
						Icons.ToolBarIcon ic6 = new Icons.ToolBarIcon();
						ic6.MyImage = LadderImages.JmeIcon;
						ic6.Elem = typeof(MelbeDor.Elements.Jme);
						ic6.Cursor_type = 11; //move
						sbsGroup.iconList.Add(ic6);
				}
								
				/// <summary>
				/// Handler that pairs the end of the wait cursor with the ready status text.
				/// </summary>
				private void ldc_WaitCursorOff()
				{
					WaitCursorOff();
					WriteToStatus(PLC_Language.State_Ready);
				}

				/// <summary>
				/// The compiling status is written before the wait cursor turns on, so the text is
				/// already there while the cursor is busy.
				/// </summary>
				private void ldc_WaitCursorOn()
				{
						WriteToStatus(PLC_Language.State_Compiling+"...");
						WaitCursorOn();
				}

				/// <summary>
				/// Collects a compiler message. TintButton_Command clears errorList before it
				/// compiles and reads it in its finally block to decide GoodCompile.
				/// </summary>
				private void ldc_CompileError(string err)
				{
					errorList.Add(err);
				}

				/// <summary>
				/// The redo menu text shows the description of the next redoable action, followed
				/// by its shortcut.
				/// </summary>
				private void theUndoEngine_ShowRedoMessage(string msg)
				{
					miRedo.Text = PLC_Language.PlcFormmiRedo + ": " + msg + "  (Ctrl+Y)";
				}

				private void theUndoEngine_ShowUndoMessage(string msg)
				{
					miUndo.Text = PLC_Language.PlcFormmiUndo + ": " + msg + "  (Ctrl+Z)";
				}

				/// <summary>
				/// Gives outside code the ladder control that is active at the moment of the call,
				/// so the result changes when the tab changes.
				/// </summary>
				public LadderDiagramCtrl TheLadderDiagram
				{
					get
					{
						return ActiveLadder;
					}
				}

				/// <summary>
				/// Browsable(false) keeps this pass-through to the menu item text out of the
				/// designer's property grid.
				/// </summary>
				[Browsable(false)]
				public string CurrentElemLab
				{
					get
					{
						return miCurrElem.Text;
					}
					set
					{
						miCurrElem.Text = value;
					}
				}




				/// <summary>
				/// Deletes through the shared clipboard, not the private one. AfterCut is true when
				/// miEditCut_Command calls this after copying.
				/// </summary>
				public void DelButton_Command(bool AfterCut)
				{
					ExecuteDelete(AfterCut, false);
				}

				/// <summary>
				/// Does nothing unless an element has focus. With AfterCut, it finds the row span
				/// lu..ll of the clipboard elements and clears the rows left empty after the
				/// deletion. For example, clipboard rows 4, 7 and 5 give lu = 4 and ll = 7. Any
				/// exception ends in a "Cut error" message box.
				/// </summary>
				private void ExecuteDelete(bool AfterCut, bool usePrivateClipboard)
				{
						if (this.ActiveLadder.YellowFocused == null)
							return;
				
						int lu = 0;	// upper
						int ll = 0;	// lower

						try
						{
								if (AfterCut)
								{
										if (ActiveLadder.getClipBoard(usePrivateClipboard).Length > 0)
										{
												// Both bounds start at the first clipboard element's
												// row and then widen over each non-null element.
												lu = ActiveLadder.getClipBoard(usePrivateClipboard)[0].myIndex.Y;
												ll = ActiveLadder.getClipBoard(usePrivateClipboard)[0].myIndex.Y;
												foreach (LadderElement e in ActiveLadder.getClipBoard(usePrivateClipboard))
												{
														if (e != null)
														{
																if (lu > e.myIndex.Y)
																{
																		lu = e.myIndex.Y;
																}
														
																if (ll < e.myIndex.Y)
																{
																		ll = e.myIndex.Y;
																}
														}
												}
										}

										// The set to delete and its reference element come from
										// the ladder's PrepareDelete and PrepareLast.
										DeleteItems(ActiveLadder.PrepareDelete(), ActiveLadder.PrepareLast());
					
										// ClearEmptyPlace runs only for a non-empty clipboard;
										// otherwise lu and ll would still be 0.
										if (ActiveLadder.getClipBoard(usePrivateClipboard).Length > 0)
										{
												ActiveLadder.ClearEmptyPlace(lu, ll);
										}
								}
								else
								{
										// Without AfterCut, the same deletion runs but no empty
										// rows are cleared.
										DeleteItems(ActiveLadder.PrepareDelete(), ActiveLadder.PrepareLast());
								}
						}
						catch
						{
								VELRETORMessageBox.Show(this, "Cut error");
						}
				}

				/// <summary>
				/// Wraps a deletion in an undoable action: ActiveLadder.Delete is its do handler
				/// and ActiveLadder.UndoDelete its undo handler. The row of last is passed as the
				/// action's third argument. A NullReferenceException, for example when last is null
				/// because last.myIndex is read, is caught, and no action is recorded.
				/// </summary>
				private void DeleteItems(LadderElement[] deleteIt, LadderElement last)
				{
						try
						{
								DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>  DeleteAct = 
										new DataBasedAction<ReadOnlyInfo<LadderElement[], LadderElement>>(
										new ReadOnlyInfo<LadderElement[], LadderElement>(deleteIt, last), 
										"Delete Item", last.myIndex.Y);

								DeleteAct.DataBasedEvent+=
										new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>.DataBasedDelegate(
										ActiveLadder.Delete);

								DeleteAct.DataBasedUndoEvent+=
										new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>.DataBasedDelegate(
										ActiveLadder.UndoDelete);

								// The undo engine receives the action together with both handlers
								// attached above.
								theUndoEngine.DoAction(DeleteAct);
						}
						catch(System.NullReferenceException)
						{}
				}
							
				/// <summary>
				/// Loads the full program; ladderOnly defaults to false.
				/// </summary>
				private bool LoadPlc(string plcName)
				{
					return LoadPlc(plcName, false);
				}

				private bool LoadPlc(string plcName, bool ladderOnly)
				{
					return PerformLoadPlc(plcName, ladderOnly);
				}


				/// <summary>
				/// Returns false and changes nothing when the file does not exist. Otherwise
				/// newPlc(ladderOnly) resets the editor first, then OpenAllLadder reads the binary
				/// file and reports progress through WriteToStatus. If the read fails,
				/// newButton_Command runs. Any other exception shows error 08, and the method
				/// returns false.
				/// </summary>
				private bool PerformLoadPlc(string plcName, bool ladderOnly)
				{
						bool success=false;

						try
						{
								if (File.Exists(plcName) == true)
								{										
										//newPlc() included
										newPlc(ladderOnly);

										// FileShare.ReadWrite lets the open succeed while another
										// process still has the file open for writing.
										using(BinaryReader reader = 
										 new BinaryReader(File.Open(plcName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
										{
											if( PlcProgram.OpenAllLadder(reader, ladderOnly, new tWriteToStatusDelegate(WriteToStatus)) )
											{
												success = true;
												// PlcFileName is set here only under auto-start;
												// OpenPlcFile sets it itself after a successful
												// load.
												if (this.AutoStartAfterOpen)
													this.PlcFileName = plcName;
											}
											else
												newButton_Command();
										}

										// Runs whenever the file existed, whether or not the read
										// succeeded; exceptions from starting are ignored.
										try
										{
												if (AutoStartAfterOpen)
														startButton_Command();
										}
										catch
										{
										}
								}
						}
						catch(Exception e)
						{
								VELRETORMessageBox.Show(this, "(08) " + PLC_Language.Err08 + e.Message );
						}


						return success;
				}

				

				/// <summary>
				/// Goes on only when AskForSave answers Yes or OK. On non-PC builds,
				/// access-protection flag 11 blocks opening with a message. The chosen file is
				/// copied into the configuration PLC folder (non-PC only), WorkPath is set to its
				/// folder, and the file is opened. Modified and Compiled are cleared even when the
				/// file dialog is cancelled.
				/// </summary>
				private void OpenButton_Command()
				{

						VELRETORDialogResult dr = AskForSave();

						if ((dr == VELRETORDialogResult.Yes) || (dr == VELRETORDialogResult.OK) )
						{
								if (PCVersion == false) 
										if (AlnoTo.Common.State.NCAccessProtect[11])
										{
												VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc11_PLC);
												return;
										}
			
								openFileDialogPlc.InitialDirectory = fPlcDirName;


								if (openFileDialogPlc.ShowDialog() == DialogResult.OK)
								{
									// Reports the chosen file name through the event class before
									// anything is copied or loaded.
									VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + openFileDialogPlc.FileName + "'");

									string openFileName = openFileDialogPlc.FileName;

									openFileName = CopyFileToPlcPlace(openFileName);

									// Scans backwards for the last backslash, and WorkPath becomes
									// the text before it. For example, "C:\plc\a.plc" gives
									// "C:\plc". With no backslash, i ends at -1 and WorkPath is
									// left unchanged.
									int i=0;
									for(i=openFileName.Length-1;i>=0;i--)
									{
										if (openFileName.Substring(i,1)=="\\") break;
									}
									if (i>=0)
									{
										WorkPath = openFileName.Substring(0,i);
									}

									OpenPlcFile(openFileName, true);

									// With the review tab (index 1) showing, the previous file's
									// cached review entries are dropped before the tree is
									// compared and rebuilt.
									if (tabControl2.SelectedIndex==1) 
									{
										Olditems.Clear();

										RefreshPLCReview_tab2();
									}
								}
								Modified = false;
								Compiled = false;
								// On non-PC builds, Save and Save As stay disabled after opening.
								if (PCVersion == false)
								{
									miSave.Enabled = false;
									miSaveAs.Enabled = false;
								}
						}
				}


				/// <summary>
				/// Copies the current program file (PlcFileName plus fPlcFileExt) to a target
				/// picked in the save dialog, overwriting any file there. Nothing is copied when
				/// the target equals the source. Without a current name, the dialog proposes
				/// "None". Errors go both to the event class and to a message box.
				/// </summary>
				private void miExportPlc_Command()
				{
						try
						{
								if (PlcFileName.Length>0)
									saveFileDialogPlc.FileName = PlcFileName + fPlcFileExt; 
								else
									saveFileDialogPlc.FileName = "None";
											
								if(saveFileDialogPlc.ShowDialog()==DialogResult.OK)
								{
										string fnName = saveFileDialogPlc.FileName;
					
										if ((PlcFileName + fPlcFileExt) != fnName)
										{
												// Checked before the copy, so the file-modified
												// event can tell whether an existing file was
												// overwritten.
												bool modified = File.Exists(fnName);
												File.Copy(PlcFileName + fPlcFileExt, fnName, true);

												VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 193,
														PlcFileName + fPlcFileExt + " -> " + fnName);

												VELRETOREventClass.EventFileModifiedFire(fnName, modified);
										}
					
								}

						}
						catch (Exception ex)
						{
								VELRETOREventClass.EventSetMsgFromCSharpFire(
										0, 9, 902, "PLC export error:" + ex.Message);

								VELRETORMessageBox.Show(this, "PLC export error:" + ex.Message);
						}
				}

				/// <summary>
				/// Same sequence as OpenButton_Command, but the file name comes from the caller
				/// instead of a dialog. Modified and Compiled are cleared once AskForSave allowed
				/// it and access was not blocked.
				/// </summary>
				public void OpenFile(string filename)
				{

						VELRETORDialogResult dr = AskForSave();

						if ((dr == VELRETORDialogResult.Yes) || (dr == VELRETORDialogResult.OK) )
						{

								if (PCVersion == false)  
									if (AlnoTo.Common.State.NCAccessProtect[11])
								{
										VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc11_PLC);
										return;
								}


								string openFileName = filename;

								openFileName = CopyFileToPlcPlace(openFileName);

								int i=0;
								for(i=openFileName.Length-1;i>=0;i--)
								{
									if (openFileName.Substring(i,1)=="\\") break;
								}
								if (i>=0)
								{
									WorkPath = openFileName.Substring(0,i);
								}

								OpenPlcFile(openFileName, true);

								if (tabControl2.SelectedIndex==1) 
								{
									Olditems.Clear();

									RefreshPLCReview_tab2();
								}

								Modified = false;
								Compiled = false;
								if (PCVersion == false)
								{
									miSave.Enabled = false;
									miSaveAs.Enabled = false;
								}
						}
				}

				/// <summary>
				/// On PC builds, returns the name unchanged. Otherwise, a file outside
				/// Config.PathNameConfig + "PLC" (compared as written, or lowercased against "plc")
				/// is copied into that folder, and the new path is returned. A file with the same
				/// name already there is first kept as name + ".old". For example, "D:\x\a.plc"
				/// becomes &lt;config&gt;PLC\a.plc, and the previous copy becomes a.plc.old. If
				/// copying throws, or the file is already in the folder, the original full path is
				/// returned.
				/// </summary>
				private string CopyFileToPlcPlace(string plcname)
				{
						if (PCVersion == true) 
								return plcname;

						FileInfo finfo = new FileInfo(plcname);

						if ((finfo.DirectoryName != Config.PathNameConfig + "PLC") && 
							(finfo.DirectoryName.ToLower() != Config.PathNameConfig.ToLower() + "plc"))
						{
								WriteToStatus(PLC_Language.State_CopyPLCFile + ": " + Config.PathNameConfig + "PLC\\");

								try
								{
										DirectoryInfo dir = new DirectoryInfo(Config.PathNameConfig + "PLC\\");

										// The target folder is created on first use.
										if (dir.Exists == false) dir.Create();

										string oldname = finfo.Name;
										oldname += ".old";
					
										if (new FileInfo(Config.PathNameConfig + "PLC\\" + finfo.Name).Exists == true)
												File.Copy(Config.PathNameConfig + "PLC\\" + finfo.Name,
														Config.PathNameConfig + "PLC\\" + oldname, true);

										File.Copy(plcname, Config.PathNameConfig + "PLC\\" + finfo.Name, true);

										return Config.PathNameConfig + "PLC\\" + finfo.Name;
								}
								catch{}
						}
						return finfo.FullName;
				}


				/// <summary>
				/// Wraps LoadPlc with status text and the wait cursor. On success, PlcFileName and
				/// WorkPath are updated, and with bArrayWrite the file moves to the top of the
				/// recent list. On failure, error 09 is shown. In both cases every ladder history
				/// and the undo engine are reset and the diagrams repainted, so undo cannot reach
				/// back into the previous program.
				/// </summary>
				protected void OpenPlcFile(string openFileName, bool bArrayWrite)
				{
					WriteToStatus(PLC_Language.State_OpenPLCFile+"...");
					WaitCursorOn();
					if (this.LoadPlc(openFileName))
					{
						PlcFileName = openFileName;
				
						//Verzeichnis-Pfad
						int i=0;
						for(i=openFileName.Length-1;i>=0;i--)
						{
							if (openFileName.Substring(i,1)=="\\") break;
						}
						if (i>=0)
						{
							WorkPath = openFileName.Substring(0,i);
						}

						if (bArrayWrite == true)
								SetRescentMenuFile(openFileName);
					}
					else 
					{
						VELRETORMessageBox.Show(this, "(09) "+PLC_Language.Err09);
					}

					WaitCursorOff();

					// These two status texts are overwritten by the final ready-open message
					// below.
					WriteToStatus(PLC_Language.State_Ready);
					WriteToStatus(PLC_Language.State_OpenPLCFile+"...");			

					foreach (LadderDiagramCtrl ldc in LadderControls)
					{
						ldc.ResetHistory();
					}
					
					theUndoEngine.Reset();

					RefreshLadderDiagramCtrls();

					WriteToStatus(PLC_Language.State_ReadyOpen + ": "
					+ PlcFileName);
				}


				/// <summary>
				/// Keeps strFileArray ordered most recent first without duplicates: a new name is
				/// inserted at index 0, and an existing one moves from its index to 0. For example,
				/// [a, b, c] opening c gives [c, a, b]. Menu items are then created as needed and
				/// relabeled "1 name", "2 name", and so on, with ItemIndex equal to the position.
				/// Items are only added here, never removed.
				/// </summary>
				private  void SetRescentMenuFile(string openFileName)
				{
					// Stays true only when the loop finds no equal entry; after a match, anzItem
					// holds that entry's index.
					bool FileNameInRescent = true;
					int anzItem=-1;

					for (anzItem=0; anzItem < strFileArray.Count; anzItem++)
					{
						if (strFileArray[anzItem]==openFileName) 
						{
							FileNameInRescent = false;
							break;
						}
					}
					if (FileNameInRescent == true)
					{
						strFileArray.Insert(0,openFileName);
					}
					else
					{
						// An entry already at index 0 needs no move.
						if (anzItem != 0)
						{
							strFileArray.RemoveAt(anzItem);
							strFileArray.Insert(0,openFileName);
						}		
					}

					for (int i=0; i < strFileArray.Count; i++)
					{
						if (miRecent.MenuItems.Count < i + 1)
						{
							VelretorMenuItem mItem = new VelretorMenuItem();
							mItem.Click += new System.EventHandler(this.miItem_Click);
									
							miRecent.MenuItems.Add(mItem);
						}
							
						miRecent.MenuItems[i].Text = (i+1).ToString() + " " + strFileArray[i];
						((VelretorMenuItem)(miRecent.MenuItems[i])).ItemIndex = i;
					}
				}


				/// <summary>
				/// Repaints every control that GetLadderDiagrams returns.
				/// </summary>
				protected void RefreshLadderDiagramCtrls()
				{
					foreach(LadderDiagramCtrl ldc in GetLadderDiagrams())
					{
						ldc.Refresh();
					}
				}



				/// <summary>
				/// Saves through SaveImpl, which shows a dialog only when no file name exists yet.
				/// Histories and the undo engine are reset only when bCreate is true. On non-PC
				/// builds, a save that returns true starts a compile, and the result is OR-ed into
				/// ReCompile.
				/// </summary>
				private void SaveButton_Command()
				{
						WriteToStatus(PLC_Language.State_SavePLCFile+"...");

						bool ptcvModified = SaveImpl(false);

						foreach(LadderDiagramCtrl ldc in LadderControls)
						{
							// With bCreate false, the loop ends at once and no history is reset.
							if (!bCreate) break;
							ldc.ResetHistory();
						}

						if (bCreate) 
						{
							theUndoEngine.Reset();
							WriteToStatus(PLC_Language.State_Ready);
						}

						if (!PCVersion & ptcvModified) this.ReCompile |= TintButton_Command();
				}
			


				/// <summary>
				/// Always asks for a file name. A cancelled or failed save returns before any
				/// history is touched. Otherwise it resets histories and undo, compiles on non-PC
				/// builds, and clears Compiled.
				/// </summary>
				private void SaveAsButton_Command()
				{
							bool ptcvModified = SaveImpl(true);
							if (!ptcvModified) return;

							foreach(LadderDiagramCtrl ldc in LadderControls) 
									ldc.ResetHistory();

							theUndoEngine.Reset();

							if (!PCVersion & ptcvModified)
									ReCompile |= TintButton_Command();

							Compiled = false;
				}

				/// <summary>
				/// Saves the full program, not the ladder only.
				/// </summary>
				private bool SaveImpl(bool SaveAs)
				{
				return SaveImpl(false, SaveAs);
				}

				/// <summary>
				/// A dialog is shown when SaveAs is set or the current name is shorter than 2
				/// characters. It is prefilled with the name minus a leading slash or backslash,
				/// plus the extension; for example, "\pump" becomes "pump" + fPlcFileExt. In the
				/// dialog path, WorkPath is updated, and on non-PC builds overwriting an existing
				/// file is refused while protection flag 0 is set. Returns true only when
				/// SaveProcess succeeded.
				/// </summary>
				private bool SaveImpl(bool ladderOnly, bool SaveAs)
				{
				if (SaveAs || (fPlcFileName.Length < 2))
				{
					saveFileDialogPlc.InitialDirectory = fPlcDirName;
					if (fPlcFileName.Length > 1) 
					{	
						string FileName = fPlcFileName;

						if (fPlcFileName[0] == '\\' || fPlcFileName[0] == '/')
							FileName = fPlcFileName.Substring(1);

						saveFileDialogPlc.FileName = FileName + fPlcFileExt;
					}

					if(saveFileDialogPlc.ShowDialog()==DialogResult.OK)
					{
							bool bFileIsExists = new FileInfo(saveFileDialogPlc.FileName).Exists;

							int iActIdx=0;
							for(iActIdx=saveFileDialogPlc.FileName.Length-1;iActIdx>=0;iActIdx--)
							{
								if (saveFileDialogPlc.FileName.Substring(iActIdx,1)=="\\") break;
							}
							if (iActIdx>=0)
								WorkPath = saveFileDialogPlc.FileName.Substring(0,iActIdx);

							if ((PCVersion == false) && (bFileIsExists == true)
								&& (AlnoTo.Common.State.NCAccessProtect[0]))
							{
								VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
								return false;
							}

							
							VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 193, "'" + saveFileDialogPlc.FileName + "'");

						SaveProcess(ladderOnly, saveFileDialogPlc);
						if (lastSaveFailed) return false;
						// In the dialog path, only a full save clears Modified.
						if (ladderOnly != true) Modified = false;
						return true;
					} 
					return false;
				}

				// Without a dialog, saveFileDialogPlc only carries the current file name to
				// SaveProcess; here Modified is cleared even for a ladder-only save.
				saveFileDialogPlc.InitialDirectory = fPlcDirName;

				if (fPlcFileName.Length > 1)
				{
					string FileName = fPlcFileName;

					if (fPlcFileName[0] == '\\' || fPlcFileName[0] == '/')
						FileName = fPlcFileName.Substring(1);

					saveFileDialogPlc.FileName = FileName + fPlcFileExt;
				}

				SaveProcess(ladderOnly, saveFileDialogPlc);
				if (lastSaveFailed) return false;
				Modified = false;
			return true;
			}


		/// <summary>
		/// Set by SaveProcess and read by SaveImpl right after each call.
		/// </summary>
		private bool lastSaveFailed;

		/// <summary>
		/// Creates or truncates the target file and writes it through SaveAllLadder. It then fires
		/// the file-modified event, saying whether the file existed before, and adds the name to
		/// the recent list. An exception shows error 10 and sets lastSaveFailed. PlcFileName
		/// changes only after a successful full save, so a ladder-only export keeps the program's
		/// name.
		/// </summary>
		private void SaveProcess(bool ladderOnly, FileDialogSaveNew saveFileDialog1)
		{
			WriteToStatus(PLC_Language.State_SavePLCFile + "...");
			WaitCursorOn();
			lastSaveFailed = false;
	
			try
			{
					bool modified = new FileInfo(
							saveFileDialog1.FileName).Exists;

					using(BinaryWriter writer = 
					new BinaryWriter(File.Open(saveFileDialog1.FileName, FileMode.Create)))
					{
					 PlcProgram.SaveAllLadder(ladderOnly, writer, saveFileDialog1.FileName, 
								new tWriteToStatusDelegate(WriteToStatus));
					}

					VELRETOREventClass.EventFileModifiedFire(saveFileDialog1.FileName, modified);

					SetRescentMenuFile(saveFileDialog1.FileName);
			}
			catch(Exception e)
			{
				VELRETORMessageBox.Show(this, "(10) " +PLC_Language.Err10 + e.Message );
				lastSaveFailed = true;
			}

			if (ladderOnly != true && !lastSaveFailed)
			{
					PlcFileName = saveFileDialog1.FileName;
			}

			WaitCursorOff();
			WriteToStatus(PLC_Language.State_Ready);
		}





    /// <summary>
    /// Returns false unless AskForSave answers Yes and Modified is false. The compile runs only
    /// when Compiled is false or on PC builds; otherwise the method returns false at the end. It
    /// returns true once a compile was tried, including when a ladder fails. The steps are: reset
    /// undo, check symbols, compile each ladder, then on non-PC builds write the registry entry,
    /// the configuration file, the runtime symbol file and the summary, and compile the program.
    /// The finally block reports the result and shows the box.
    /// </summary>
    private bool TintButton_Command()
    {
		if (AskForSave() == VELRETORDialogResult.Yes)
        {
            if (Modified == false)
            {
                if ((Compiled == false) || (PCVersion == true))
                {
					ErrorBox eBx = new ErrorBox();


					// Centers the box on this form, adding the parent's offset when the form sits
					// in a parent and has no softkey form.
					if (softkeyForm == null)
					{
						if (Parent != null)
						{
							// Center the error-Dialog
							eBx.Location = new Point(Parent.Left + Left + ((Width - eBx.Width) / 2),
								Parent.Top + Top + ((Height - eBx.Height) / 2));
						}
					}
					else
					{
						// Again because it's interior hmi-form
						eBx.Location = new Point(Location.X + ((Width - eBx.Width) / 2),
							Location.Y + ((Height - eBx.Height) / 2));
					}						

					eBx.Closed += new System.EventHandler(this.eBx_Closed);


					eBx.ButtonOK.Enabled = false;
					eBx.textBox1.Text = "";

					eBx.ShowWindow();
					eBx.Refresh();

					errorList.Clear();			

					eBx.NumbOfCompileStep = 3;
					eBx.ProcessingStep = 1;
					int i = 0;

					// The step counter shows 8 steps on non-PC builds instead of 3.
					if (PCVersion == false) 
								eBx.NumbOfCompileStep = 8;

                    try
                    {
                        theUndoEngine.Reset();

                        eBx.textBox1.Text += PLC_Language.State_ChekingSymbols + "...\r\n";

                        eBx.RefreshStepNumb();
                        eBx.Refresh();

                        fSymbolicView.CheckDamaged();

                        // Removes the trailing "\r\n", so "...Checking symbols..." and "OK" end up
                        // on one line.
                        eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);

                        eBx.progressBar1.Value = 100;

                        eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
                        eBx.textBox1.ScrollToCaret();
                        eBx.textBox1.Refresh();
                
                        for(int ladderIdx = 0; ladderIdx < LadderControls.Count; ladderIdx++)
						{
							eBx.textBox1.Text += PLC_Language.State_Compiling + " "
								+ LadderControls[ladderIdx].Text + "...\r\n";

						eBx.textBox1.ScrollToCaret();					
						eBx.RefreshStepNumb();
						eBx.Refresh();


                        eBx.progressBar1.Value = 0;
						
                        // The first failing ladder returns at once; the finally block still runs,
                        // lists the errors and shows the box.
                        if (LadderControls[ladderIdx].Compile(PlcFileName, eBx) == false)
                        {
                            // there is an error
                            return true;
                        }

						// Counts the ladders compiled without error; the finally block uses it to
						// pick the failing tab.
						i++;

						eBx.progressBar1.Value = 100;

						eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
						eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
						eBx.textBox1.ScrollToCaret();
						eBx.textBox1.Refresh();
						}

                        // Until here we got a good compile

						try
						{
							if (PCVersion == false) 
							{
								// The registry entry is skipped in HMI client mode.
								if(!AlnoTo.Direct.Config.HMIClientMode)
								{
									PlcNameToRegistry(fPlcDirName, fPlcFileName);
								} 

								StreamWriter cfgWriter = new StreamWriter(
									Config.PathNameConfig + PcFileNameConfig, false, System.Text.Encoding.UTF8, 512);

								string fileDir = fPlcDirName;

								// In HMI client mode that is not local, the directory written is
								// the one Conv_ClientToServer produces; when that call returns
								// false, the local directory is written.
								if ((AlnoTo.Direct.Config.HMIClientMode) && (!AlnoTo.Direct.Config.HMILocalMode) && 
									(!AlnoTo.Direct.Config.Conv_ClientToServer(fPlcDirName, ref fileDir)))
										fileDir=fPlcDirName;
					
								cfgWriter.WriteLine(fileDir);
								cfgWriter.WriteLine(fPlcFileName);
								cfgWriter.Close();
			      
							    // create usr.sm file for runtime
							    FileInfo finfo = new FileInfo(PlcFileName);

                                DirectoryInfo dirInfo = new DirectoryInfo(finfo.DirectoryName);

                                DirectoryInfo subdir = new DirectoryInfo(finfo.DirectoryName + "\\bin");
                                subdir.Create();

                                string path = subdir.FullName + "\\";

                                // A name longer than 4 characters that ends in "plc" (any case)
                                // loses its last four characters. For example, "pump.plc" gives
                                // bin\pump.usr.sm.
                                if (finfo.Name.Length > 4 && finfo.Name.Substring(finfo.Name.Length - 3, 3).ToLower() == "plc")
                                    path += finfo.Name.Remove(finfo.Name.Length - 4, 4);
                                else 
                                    path += finfo.Name;

                                int i_ident = 1000;

                                // Encoding.Unicode makes the writer store strings as UTF-16; the
                                // value i_ident goes first, ahead of the user symbols.
                                using (BinaryWriter writerRT =
                                        new BinaryWriter(new FileStream(path + ".usr.sm", FileMode.Create), Encoding.Unicode))
                                {
                                    writerRT.Write(i_ident);

                                    fSymbolicView.SaveUserSymsForRt(writerRT);
                                }
                            }
						}
						catch (Exception ex)
						{
							errorList.Add(ex.Message);
						}

						if (PCVersion == false) 
						{
							this.PlcProgram.Compile(PlcFileName, eBx);
							try
							{
									eBx.textBox1.Text += PLC_Language.State_CreateSummary + "...\r\n";

									eBx.RefreshStepNumb();
									eBx.textBox1.ScrollToCaret();
									eBx.textBox1.Refresh();

									string summaryFname = PlcFileName;

									// The same stripping is used for the summary: "pump.plc" gives
									// "pump.Summary.txt".
									if (summaryFname.Length > 4 && 
										summaryFname.Substring(
										summaryFname.Length - 3, 3).ToLower() == "plc")
											summaryFname = summaryFname.Remove(summaryFname.Length - 4, 4);

									summaryFname += ".Summary.txt";

									bool wasExisting = new FileInfo(
										summaryFname).Exists;

                                    using (StreamWriter fw1 =
                                        new StreamWriter(
                                            summaryFname, false, Encoding.UTF8, 512))
                                    {
                                        fw1.WriteLine(this.summaryBox.Text);
                                        fw1.Close();

                                        VELRETOREventClass.EventFileModifiedFire(
                                            summaryFname, wasExisting);
                                    }

									eBx.textBox1.Text = eBx.textBox1.Text.Remove(eBx.textBox1.Text.Length - 2, 2);
									eBx.textBox1.Text += PLC_Language.State_OK + "\r\n";
									eBx.textBox1.Refresh();
									
							}
							catch (Exception ex) 
							{
								errorList.Add(ex.Message);
							}
						}
					}
					catch (Exception ex)
					{
						errorList.Add(PLC_Language.Err_Compile_Unhandled
									+ ": " + ex.Message);
					}
					finally
					{
                        // Any message collected so far, including from ldc_CompileError or the
                        // caught exceptions, makes the compile count as failed.
                        if (errorList.Count == 0)
                        {
                            //show compile success
                            eBx.textBox1.Text += PLC_Language.State_NoError + "\r\n";
                            eBx.textBox1.ScrollToCaret();
                            eBx.textBox1.Refresh();

                            GoodCompile = true;						
                        }
                        else
                        {			
                            GoodCompile = false;

							foreach (string strErr in errorList)
							{
								eBx.textBox1.Text += strErr + "\r\n";
								eBx.textBox1.ScrollToCaret();
								eBx.textBox1.Refresh();
							}


							// Reads a number in square brackets from the last message. For
							// example, "x [12] y" splits into "x ", "12", " y", so errorspot is
							// 12.
							char[] splitChars = new char[2] {'[',']'};
							string[] s = errorList[errorList.Count -1].Split(splitChars);

							try
							{
								if (3 <= s.Length )
								{
									int errorspot = Convert.ToInt32(s[1]);

									// i is the number of ladders compiled before the failure: 0
									// selects the first tab and 1 the second; other values keep
									// the current tab.
									switch (i)
									{
										case 0:
											tabControl1.SelectedIndex=0;
								
											SwitchChannel(ladderDiagram1);

											break;

										case 1:
											tabControl1.SelectedIndex=1;

											SwitchChannel(this.ladderDiagram2);

											break;
									}


									// make failed rung visible
									if (errorspot <= ActiveLadder.Elements.GetUpperBound(1))
									{
										// Scrolls to the failing row and focuses its column-0
										// element, but only when that row lies inside the grid.
										ActiveLadder.AutoScrollPosition = new Point(0, errorspot);
										ActiveLadder.YellowFocused = ActiveLadder.Elements[0, errorspot];
									}

								}
							}
							catch{}

						}
						eBx.textBox1.Text += PLC_Language.State_Ready + ".";
						eBx.textBox1.ScrollToCaret();
						eBx.textBox1.Refresh();
					
						ladderDiagram1.FireWaitCursorOff();
						ladderDiagram2.FireWaitCursorOff();
						
						eBx.ButtonOK.Enabled = true;
						eBx.ButtonOK.Focus();
						eBx.Visible = false;
								
						// With auto-start and a good compile, the box closes without user input;
						// otherwise it is shown modally. Either way eBx_Closed runs.
						if (AutoStartAfterOpen && GoodCompile)
							eBx.Close();
						else
							eBx.ShowDialog();
					}
					return true;
				}
			}
			else
				return false;
		}
		
		return false;
        }


		/// <summary>
		/// Only a good compile marks the program as compiled and fires the new-compile event.
		/// </summary>
		private void eBx_Closed(object sender, EventArgs e)
		{		
			if (this.GoodCompile)
			{
				Compiled = true;

				EventNewCompileFire();
			}
		}
				

		/// <summary>
		/// Setting this also switches the form's controls on or off through SetEnable, with the
		/// opposite value.
		/// </summary>
		public bool EditDisabled
		{
			get
			{
				return fEditDisabled;
			}
			set
			{
				fEditDisabled = value;
				SetEnable(!value);
			}
		}
	}
}
