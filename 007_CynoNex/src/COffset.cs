/*
 * Loads the work-offset table at startup and, when needed, fills it from a binary file.
 * WorkOffsetOpenFromFile first either initialises the tables from two .sys files through
 * Set_InitTable or deletes those files. Then, if the returned code has bit 31 set, it imports
 * WorkOffset.ini, falls back to WorkOffset.old, and finally falls back to zeroed defaults. Each
 * chosen file is copied to TelmeDor.Config.PathNameMemConfig, and LoadWoff reads that copy into
 * the shared COffsetInterface.WorkOffset Offset, Rotate and Comment arrays. When NewSaveToFram is
 * set, SetToolOffset_ImportStartStop is called with false before the import and with true at the
 * end.
 */
using System;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using MiriRel;
using CalvoLio;
using AlnoTo;


namespace CynoNex
{
	//reading file data
	public static partial class COffset 
	{
		/// <summary>
		/// Reports progress and results through welcome events and CMessages rather than a return
		/// value. Exceptions raised while initialising or importing are caught inside this method
		/// and lead to the .old file and then to the defaults.
		/// </summary>
		public static void WorkOffsetOpenFromFile(string OffsConfigPathName)
		{
			VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff);
			
			string Wr1 = "";  
			try
			{
				//worktOffsetInit all tables -> Fram or files
				uint errorCode = UInt32.MaxValue;
                if (Config.NewSaveToFram)
                {
					errorCode = AlnoTo.Direct.Channel.WorkOffsets.Set_InitTable(OffsConfigPathName + "WorkOffsetData.sys", OffsConfigPathName + "WorkOffsetComment.sys");
					MiriRel.CMessages.GetMsgFromRT();       // get "messages" generated from CHandleLimits class of RT thread later!
					MiriRel.CMessages.GetMsgFromRT();       // get "messages" generated from CHandleLimits class of RT thread later!
					// When bit 0x02 of the init result is set, load-error and CRC arrays are
					// fetched, each with one slot per table row plus one. With 20 sub-offsets that
					// is 6 + 20 + 1 = 27 entries.
					if ((errorCode & 0x02)/*  OldSaveToFram 'worktOffset.ini' in file to import */ != 0)  // duplicate checking when creating
					{
						ulong[] wdataError = new ulong[6 + AlnoTo.Direct.Config.NumberOfSubWorkOffset + 1];
						ulong[] wcommentError = new ulong[6 + AlnoTo.Direct.Config.NumberOfSubWorkOffset + 1];
						ulong[] wdataCRC = new ulong[6 + AlnoTo.Direct.Config.NumberOfSubWorkOffset + 1];
						ulong[] wcommentCRC = new ulong[6 + AlnoTo.Direct.Config.NumberOfSubWorkOffset + 1];
						AlnoTo.Direct.Channel.WorkOffsets.Get_LoadErrors(ref wdataError, ref wcommentError, ref wdataCRC, ref wcommentCRC, 106);       // nResID -> 106
					}
				}// else  no far-files - they will be delete
				else
				{
					try
					{
						// Without the new save mode, both .sys files are removed. The read-only
						// flag is cleared first because FileInfo.Delete fails on read-only files,
						// and the XOR only runs when that flag is set, so it always clears it.
						FileInfo FileInfo1 = new System.IO.FileInfo(OffsConfigPathName + "WorkOffsetData.sys");
						if (FileInfo1.Exists)
						{
							if ((FileInfo1.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
								FileInfo1.Attributes = FileInfo1.Attributes ^ FileAttributes.ReadOnly;
							FileInfo1.Delete();
							MiriRel.CMessages.SetMsgFromCSharp(0, (byte)MessageType.Welcome, 126, 0, 0, 0, 0, TelmeDor.CommonText.TextDelete + " -> '..\\WorkOffsetData.sys'");
						}
						FileInfo1 = new System.IO.FileInfo(OffsConfigPathName + "WorkOffsetComment.sys");
						if (FileInfo1.Exists)
						{
							if ((FileInfo1.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
								FileInfo1.Attributes = FileInfo1.Attributes ^ FileAttributes.ReadOnly;
							FileInfo1.Delete();
							MiriRel.CMessages.SetMsgFromCSharp(0, (byte)MessageType.Welcome, 126, 0, 0, 0, 0, TelmeDor.CommonText.TextDelete + " -> '..\\WorkOffsetComment.sys'");
						}
					}
					catch (Exception ec2)
					{
						// An exception from either deletion ends this block after being reported.
						// If the first delete throws, the second file is not attempted.
						string NewLine2 = TelmeDor.Config.GetMemoryException(ec2);
						MiriRel.CMessages.SetMsgFromCSharp(0, (byte)MessageType.Welcome, 126, 0, 0, 0, 0, TelmeDor.CommonText.TextDelete + " " + NewLine2);        // Delete 'WorkOffsetData.sys' and 'WorkOffsetComment.sys' (history files)
					}
				}
                //worktOffsetInit all tables -> end

				if ((errorCode & 0xFFFFFFFF80000000) /* if necessary for import -> get from files */ != 0)
				{
                    // The uint errorCode widens to ulong, so the mask only tests bit 31. Import
                    // mode is switched off here before any file is read.
                    if (Config.NewSaveToFram) AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, false);
					FileInfo FileInfo1 = new System.IO.FileInfo(OffsConfigPathName + "WorkOffset.ini");
					if (FileInfo1.Exists)
					{
						Wr1 = "'WorkOffset.ini' (" + FileInfo1.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat) + ")";
						// The .ini copy overwrites any earlier copy, and the reader opens that
						// copy. The finally closes it even when LoadWoff throws, and such an
						// exception reaches the outer catch, which retries with WorkOffset.old.
						FileInfo1.CopyTo(TelmeDor.Config.PathNameMemConfig + "WorkOffset.ini", true);
						BinaryReader Inic = new BinaryReader(File.Open(TelmeDor.Config.PathNameMemConfig + "WorkOffset.ini", FileMode.Open));
						try { LoadWoff(Inic, true); }
						finally { Inic.Close(); }
                        if (Config.NewSaveToFram)
                        {
							MiriRel.CMessages.GetMsgFromRT();       // get "messages" generated from CHandleLimits class of RT thread later!
							MiriRel.CMessages.GetMsgFromRT();       // get "messages" generated from CHandleLimits class of RT thread later!
						}
						MiriRel.CMessages.SetMsgFromCSharp(0, (byte)MessageType.Welcome, 40, 0, 0, 0, 0, Wr1);
					}
					else
					{
                        if (Config.NewSaveToFram)
                        {
							MiriRel.CMessages.GetMsgFromRT();       // get "messages" generated from CHandleLimits class of RT thread later!
							MiriRel.CMessages.GetMsgFromRT();       // get "messages" generated from CHandleLimits class of RT thread later!
						}
						MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 41, 0, 0, 0, 0, TelmeDor.CommonText.TextFileNotFound + " : 'WorkOffset.ini'");
						TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff1);
						// With no .ini present, the .old file is tried, and First is passed as
						// false so the messages name the .old file.
						FileInfo1 = new System.IO.FileInfo(OffsConfigPathName + "WorkOffset.old");

						if (FileInfo1.Exists)
						{
							Wr1 = "'WorkOffset.old' (" + FileInfo1.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat) + ")";
							FileInfo1.CopyTo(TelmeDor.Config.PathNameMemConfig + "WorkOffset.old", true);
							BinaryReader Inic = new BinaryReader(File.Open(TelmeDor.Config.PathNameMemConfig + "WorkOffset.old", FileMode.Open));
							try { LoadWoff(Inic, false); }
							finally { Inic.Close(); }
							MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 52, 0, 0, 0, 0, Wr1);
						}
						else
						{
							MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 53, 0, 0, 0, 0, TelmeDor.CommonText.TextFileNotFound + " : 'WorkOffset.old'");
							TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff1_Error);
							TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff2_Error);
							// With neither file present, a null reader makes LoadWoff clear every
							// row to zero offsets and No_Comment.
							LoadWoff(null, false);
							TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 20, COffset_Language.Offset_Loading_Woff2);
						}
					}
				}
			}
			catch (Exception ec)
			{
				// Any failure above lands here, including a truncated .ini that makes a
				// BinaryReader read throw EndOfStreamException. The exception text is posted and
				// WorkOffset.old is tried as a second source.
				MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 41, 1, 0, 0, 0, ec.ToString());
				TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff_Error);
				TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff1);

				try
				{
					FileInfo FileInfo1 = new System.IO.FileInfo(OffsConfigPathName + "WorkOffset.old");
					if (FileInfo1.Exists)
					{
						Wr1 = "'WorkOffset.old' (" + FileInfo1.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat) + ")";
						FileInfo1.CopyTo(TelmeDor.Config.PathNameMemConfig + "WorkOffset.old", true);
						BinaryReader Inic = new BinaryReader(File.Open(TelmeDor.Config.PathNameMemConfig + "WorkOffset.old", FileMode.Open));
						LoadWoff(Inic, false);
						Inic.Close();
						MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 52, 1, 0, 0, 0, Wr1);
					}
					else
					{
						MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 53, 1, 0, 0, 0, TelmeDor.CommonText.TextFileNotFound + " : 'WorkOffset.old'");
						TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff1_Error);
						TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff2_Error);
						LoadWoff(null, false);
						TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 20, COffset_Language.Offset_Loading_Woff2);
					}
				}
				catch (Exception ec1)
				{
					// If the .old attempt also fails, the table falls back to the null-reader
					// defaults.
					MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 53, 2, 0, 0, 0, ec1.ToString());
					TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff1_Error);
					TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff2_Error);
					LoadWoff(null, false);
					TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 20, COffset_Language.Offset_Loading_Woff2);
				}
			}
			// Runs on every path, including after the catch, turning import mode back on after it
			// was switched off for the import.
			if (TelmeDor.Config.NewSaveToFram) AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_WORKOFF, true);
		}

		/// <summary>
		/// Reads a leading double version and then the row data in that version's layout. A null
		/// reader takes the current version and writes defaults, and First only selects which file
		/// name and progress text are reported. A version below 1.1 matches neither block, so the
		/// tables are left as they were.
		/// </summary>
		private static void LoadWoff(BinaryReader InicFromFile, bool First)
		{
			double VersionFile = 0;
			   
			if (InicFromFile != null)
			{
				VersionFile = InicFromFile.ReadDouble();
				// A newer file version is only reported, and reading continues with the post-1.1
				// layout. Commas are replaced so the numbers show with a dot whatever the culture,
				// for example "1,4" becomes "1.4".
				if (VersionFile > versionActW)
				{
					string Mess;
					Mess = "'WorkOffset";
					if (First) Mess += ".ini'"; else Mess += ".old'";
					Mess += " (" + VersionFile.ToString().Replace(",", ".") + " > " + versionActW.ToString().Replace(",", ".") + ")";
					MiriRel.CMessages.SetMsgFromCSharp(MsgType, (byte)MessageType.Welcome, 191, 0, 0, 0, 0, Mess);
				}
				if (First) TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff);
				else TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff1);
			}
			else
			{
				VersionFile = versionActW;
				TelmeDor.VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Offset, 0, COffset_Language.Offset_Loading_Woff2);
			}

			// The 1.1 layout is checked by exact double equality. For each row from 0 to
			// NumberOfSubWorkOffset + 5 it holds NumberOfAxes offset doubles, three rotation
			// doubles and one comment string, all for channel 0 only.
			if (VersionFile == 1.1)   //varianta bez definovane WorkOffsetMIni   ------------
			{ 
				for (int j = 0; j < AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6; j++)   //WorkOffsetMIni
				{	//namapuji array pro ijk a ijkp
					for (int i = 0; i < AlnoTo.Direct.Config.NumberOfAxes; i++)
					{
						if (InicFromFile != null)
							COffsetInterface.WorkOffset.Offset[j, i] = InicFromFile.ReadDouble();
						else COffsetInterface.WorkOffset.Offset[j, i] = 0;
					}
					for (int i = 0; i < 3; i++)
					{
						if (InicFromFile != null) COffsetInterface.WorkOffset.Rotate[0, j, i] = InicFromFile.ReadDouble();
						else COffsetInterface.WorkOffset.Rotate[0, j, i] = 0;
					}
					if (InicFromFile != null) COffsetInterface.WorkOffset.Comment[0, j] = InicFromFile.ReadString();
					else COffsetInterface.WorkOffset.Comment[0, j] = COffset_Language.No_Comment;
				}//for
			}//if  Verze = 1.1

			if (VersionFile > 1.1)  //  soucasna verze ---------------------
			{ 
				// Files before version 1.3 carry no row count, so 105 rows are assumed. From 1.3
				// on, an Int32 row count follows the version.
				int MaxWoffTmp = 105;
				if (VersionFile >= 1.3 && InicFromFile != null)
				{
					MaxWoffTmp = InicFromFile.ReadInt32();
				}
				for (int j = -1; j < AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6; j++)   //WorkOffsetMIni
				{	//namapuji array pro ijk a ijkp
				    // Only files of version 1.4 or newer hold the extra row at index -1; older
				    // files start at row 0.
				    if (j == -1 && VersionFile < 1.4) j++;   // v1.3 a 1.2 just after PREV G54 position, 

					for (int i = 0; i < AlnoTo.Direct.Config.NumberOfAxes; i++)
					{
						// Rows at or past MaxWoffTmp are not in the file, so they are zeroed
						// without reading. For example, with MaxWoffTmp 10 and 20 sub-offsets,
						// rows 0 to 9 are read and rows 10 to 25 are cleared.
						if (InicFromFile != null && j < MaxWoffTmp) 
							COffsetInterface.WorkOffset.Offset[j, i] = InicFromFile.ReadDouble();
						else COffsetInterface.WorkOffset.Offset[j, i] = 0;
					}
					// For each row, every channel stores three rotation values followed by its
					// comment. The read order must follow this row, then channel, layout or later
					// fields shift.
					for (int k = 0; k < AlnoTo.Direct.Config.NumberOfChannels; k++)
					{
						for (int i = 0; i < 3; i++)
						{
							if (InicFromFile != null && j < MaxWoffTmp) COffsetInterface.WorkOffset.Rotate[k, j, i] = InicFromFile.ReadDouble();
							else COffsetInterface.WorkOffset.Rotate[k, j, i] = 0;
						}
						if (InicFromFile != null && j < MaxWoffTmp) COffsetInterface.WorkOffset.Comment[k, j] = InicFromFile.ReadString();
						else COffsetInterface.WorkOffset.Comment[k, j] = COffset_Language.No_Comment;
					}
				}//for

				// Clears rows from MaxWoffTmp up to the end of the configured table, covering
				// files that hold fewer rows than the configuration.
				for (int j = MaxWoffTmp; j < AlnoTo.Direct.Config.NumberOfSubWorkOffset + 6; j++)   //v file is smaller than config
				{
					for (int i = 0; i < AlnoTo.Direct.Config.NumberOfAxes; i++)
					{ COffsetInterface.WorkOffset.Offset[j, i] = 0; }
					for (int k = 0; k < AlnoTo.Direct.Config.NumberOfChannels; k++)
					{
						for (int i = 0; i < 3; i++)
						{
						    COffsetInterface.WorkOffset.Rotate[k, j, i] = 0;
						}
						COffsetInterface.WorkOffset.Comment[k, j] = COffset_Language.No_Comment;
					}
				}
			}//if
		}//LoadWoff
	}//class
}//namespace
