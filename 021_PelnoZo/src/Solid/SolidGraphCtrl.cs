/*
 * Holds the solid-graphics display and machining-simulation settings in static fields, so every
 * instance and caller shares one copy. LoadPar and LoadParMC read two versioned binary files from
 * the configuration folder. OpenSetup shows CsgParamsDialog and copies the values back only on OK.
 * On OK both files are rewritten through SaveTempMCPar and SaveTempOpglPar, whose write order must
 * mirror the readers field for field. The billet type and angle are derived, checkdata clamps
 * values, and SendPdiadSetup is raised until SentSetupDatatoOpgl pushes everything to the native
 * library through the P/Invoke entry points and clears it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TelmeDor;

namespace PelnoZo.Solid
{
	/// <summary>
	/// SolidGraphCtrl の概要の説明です。
	/// </summary>
	public class SolidGraphCtrl : UserControl
	{

		public int Paramerror;

		//パラメータエラーカウント
		static int BBodyType = 0;//BilletBodyType
		/// <summary>
		/// Read from and written to the settings file unchanged; no method in this class otherwise
		/// assigns it.
		/// </summary>
		static int BCcodeSave = 0;
		public static int Eserror = 0;//エラーを表示するときの最初のエラーを教えてくれる処理数。
		/// <summary>
		/// Never assigned in this class, so it stays 0 and only takes part in the change comparison
		/// in SentSetupDatatoOpgl.
		/// </summary>
		static int SetGrZPfs = 0;
		/// <summary>
		/// Written as the first Int32 of both settings files. The loaders read nothing from a file
		/// whose stored version is greater than this, and they gate newer fields on the stored
		/// version, so older files still load.
		/// </summary>
		static int SolidGraphicsversionfsg = 26;//20190108　Version ini ファイル。初期画面設定の数値は、変更が出た時には、ここの更新が必要。
		/// <summary>
		/// Billet minimum corner; checkdata resets each axis to -50 when it lies outside
		/// -3000..3000.
		/// </summary>
		public static float CubeMinSizeX = -50;
		public static float CubeMinSizeY = -50;
		public static float CubeMinSizeZ = -50;
		/// <summary>
		/// Path buffer reused by LoadPar, SaveTempMCPar and SaveTempOpglPar, each of which rebuilds
		/// it before use; after SaveTempMCPar it holds the MC file path.
		/// </summary>
		static string OpenGLSetupP = null;
		static string MCSetupP = null;
		/// <summary>
		/// Extension appended to both settings file names, giving SolidGraphPar.s3d and
		/// SolidGraphMCPar.s3d.
		/// </summary>
		static string SolidParFileFilter = ".s3d";
		//pre値にへんかがあったらデータを送る。
		static float preCubeMinSizeX = -1;
		/// <summary>
		/// Baseline copies for the change test in SentSetupDatatoOpgl; when any watched value
		/// differs, the whole baseline is replaced by the current values.
		/// </summary>
		static float preCubeMinSizeY = -1;
		static float preCubeMinSizeZ = -1;
		static float preCubeMaxSizeX = -1;
		static float preCubeMaxSizeY = -1;
		static float preCubeMaxSizeZ = -1;
		static float prezeropointx = -1;
		static float prezeropointy = -1;
		static float prezeropointz = -1;
		static int preSetGrZPfs = -1;
		/// <summary>
		/// Starts at -1, which none of the billet types 0, 1 or 2 can match, so the first
		/// SentSetupDatatoOpgl call always takes the change branch.
		/// </summary>
		static int prePdiagBtype = -1;
		/// <summary>
		/// Billet maximum corner; checkdata resets each axis to 50 when it lies outside
		/// -3000..3000.
		/// </summary>
		public static float CubeMaxSizeX = 50;
		public static float CubeMaxSizeY = 50;
		public static float CubeMaxSizeZ = 50;
		/// <summary>
		/// Hexagon rotation, copied into PdiagDeg only when the billet is hexagonal.
		/// </summary>
		static float HexaRot = 0;//六角形の角度
		/// <summary>
		/// Base area size, exchanged with the dialog and persisted; checkdata does not range-check
		/// it.
		/// </summary>
		static float CubebaseareaSizeX = 100;
		static float CubebaseareaSizeY = 100;
		static float CubebaseareaSizeZ = 100;
		/// <summary>
		/// checkdata resets each of these to 0 when it lies outside -3000..3000.
		/// </summary>
		static float CubecoordsgcX = 0;
		static float CubecoordsgcY = 0;
		static float CubecoordsgcZ = 0;

		/// <summary>
		/// Zero point; checkdata resets each axis to 0 outside -3000..3000, and any change updates
		/// the baseline in SentSetupDatatoOpgl.
		/// </summary>
		public static float zeropointx = 0;
		public static float zeropointy = 0;
		public static float zeropointz = 0;


		/// <summary>
		/// Persisted in the settings file only; nothing else in this class reads it.
		/// </summary>
		static float toolsizez = 100;
		/// <summary>
		/// Exchanged with the dialog as ToolResolutioParamd and persisted.
		/// </summary>
		static int toolresolutioncrtld = 10;

		/// <summary>
		/// Stored as floats on a 0..255 scale; checkdata does not range-check this trio, unlike the
		/// toolcolor*l trio below.
		/// </summary>
		public static float toolcolorr = 254;
		public static float toolcolorg = 100;
		public static float toolcolorb = 0;

		/// <summary>
		/// checkdata replaces an out-of-range channel individually, red with 200 and green or blue
		/// with 0, which differs from these initial values.
		/// </summary>
		public static float toolcolorrl = 0;
		public static float toolcolorgl = 100;
		public static float toolcolorbl = 0;

		/// <summary>
		/// Out-of-range channels are reset by checkdata to red 0, green 0, blue 200.
		/// </summary>
		static float shockcolorr = 200;
		static float shockcolorg = 0;
		static float shockcolorb = 0;

		/// <summary>
		/// checkdata resets any channel outside 0..255 to 200.
		/// </summary>
		public static float basiccolorrl = 50;
		public static float basiccolorgl = 10;
		public static float basiccolorbl = 60;

		/// <summary>
		/// Not range-checked by checkdata.
		/// </summary>
		static float basicareacolorrl = 0;
		static float basicareacolorgl = 240;
		static float basicareacolorbl = 0;

		/// <summary>
		/// Live background colour, written to the settings file, sent to PdiagSetcolor and applied
		/// to velretorPanel2. LoadPar fills the *Read trio rather than these, so in this class they
		/// change only through the dialog.
		/// </summary>
		public static int   BackcolorRed = 254;
		public static int   BackcolorGreen = 254;
		public static int   BackcolorBlue = 254;

		/// <summary>
		/// Filled by LoadPar only when the stored version is above 25; otherwise they keep 254.
		/// </summary>
		public static int BackcolorRedRead = 254;
		public static int BackcolorGreenRead = 254;
		public static int BackcolorBlueRead = 254;

		/// <summary>
		/// Starts at 300, outside the 0..255 channel range, so the first ChangeControlsBacKcolor
		/// call always sees a difference and repaints.
		/// </summary>
		public static int BackcolorRedprev = 300;
		public static int BackcolorGreenprev = 300;
		public static int BackcolorBlueprev = 300;

		/// <summary>
		/// Light direction vector passed as the first three arguments of PdiagSetlight.
		/// </summary>
		static float lightdirectionXfsg = 5;
		static float lightdirectionYfsg = 5;
		static float lightdirectionZfsg = 10;
		/// <summary>
		/// checkdata resets it to 200 outside 0..3000.
		/// </summary>
		public static float AutoLHChangeTimefs = 250;
		/// <summary>
		/// checkdata resets it to 100 outside -30..1000.
		/// </summary>
		static float basiccontrastfsg = 40;
		static float materialexponentfsg = 10;
		/// <summary>
		/// checkdata resets it to 300 outside 50..2000.
		/// </summary>
		static float HQdrawTimeoutCtrl = 500;


		/// <summary>
		/// These flags are persisted in the settings file, and several of them are passed to
		/// PdiagSetcheck.
		/// </summary>
		static bool checklines = false;
		static bool checksoliddraw = true;
		public static bool checktools = true;
		public static bool ViewBilletSize = false;
		/// <summary>
		/// After every load or dialog run, a true checknormtool clears checkcyltool. Since
		/// checknormtool starts true and nothing here clears it, checkcyltool ends false.
		/// </summary>
		static bool checknormtool = true;
		static bool checkcyltool = false;
		public static bool checkshockfsg = false;
		static bool checkbaseicAreaview = false;
		public static bool checkVxyzfsg = true;

		/// <summary>
		/// setupsolid forces CheckOctreeLine to false on OK; CheckOctreeSolid is the one octree
		/// flag sent to PdiagSetcheck.
		/// </summary>
		static bool CheckOctreeLine = false;
		static bool CheckOctreeSolid = true;


		/// <summary>
		/// Axis inversion and XY swap, exchanged with the dialog and sent to PdiagSetcheck.
		/// </summary>
		static bool CheckInvertXCoord = false;
		static bool CheckInvertYCoord = false;
		static bool CheckInvertZCoord = false;
		static bool CheckChangeXYAXX = false;
		public static bool CheckDent = false;//drawing plan
		public static bool CheckNotqualityChange = false;//drawingplan

		static bool CheckDrawTime = false;//drawing plan

		/// <summary>
		/// Persisted only.
		/// </summary>
		static int xyzVcoord = 3;

		/// <summary>
		/// Filled from the dialog and persisted.
		/// </summary>
		static int graphicmousex = 0;
		static int graphicmousey = 0;
		static bool grmouseenafsg = false;
		/// <summary>
		/// Receives the dialog's Paramerror after an OK.
		/// </summary>
		static bool perror = false;
		static bool CE7Version = Config.GetPlatformCE7;
		static bool CE6Version = Config.GetPlatformCE;

		/// <summary>
		/// Billet shape flags. setupsolid leaves exactly one of them true, and LoadPar checks cube
		/// first, then cylinder or hexagon.
		/// </summary>
		static bool BilletCube = true;
		static bool BilletCyl = false;
		static bool BilletHexa = false;

		/// <summary>
		/// Raised by setupsolid and Pdiagreadsetup and cleared at the end of SentSetupDatatoOpgl;
		/// it marks settings that have not yet been sent.
		/// </summary>
		public static bool SendPdiadSetup = false;

		/// <summary>
		/// Holds the return value of the last PdiagSetlight call; Pdiagreadsetup returns it without
		/// calling the library again.
		/// </summary>
		public static int PdiagTMP = 0;
		public static int PdiagFunction = 0;//1:空いている。2:STLLoad,3:空いている、4:Disedgeactive。

		//初期ロード時はファイルから。
		public static bool Send_Disedge_Auto = false;


		/// <summary>
		/// Sends one switch state; SentSetupDatatoOpgl calls it for indices 1 to 61.
		/// </summary>
		[DllImport("VELRETOROpGL.dll",EntryPoint="PdiagMcSwitchSetup", SetLastError=true)]
		public static extern int PdiagMcSwitchSetup(bool MCSwitch, int piece);	

		/// <summary>
		/// Sends the eight machining-simulation parameters in the order SentSetupDatatoOpgl lists
		/// them.
		/// </summary>
		[DllImport("VELRETOROpGL.dll",EntryPoint="PdiagMCDataSetup", SetLastError=true)]
		public static extern void PdiagMCDataSetup(int SectionSplitterNumbox,float MCTresholdangleTbox,float iMinMoveBox,
		                                           float atomicnumtextbox,float maxErrornumtextbox,float usernumtextbox1, float Resolution, float Transparent);	

		/// <summary>
		/// Sets one cut colour slot, selected by CutColIndex, together with the holder, shank,
		/// cut-length and background colours, which are repeated on every call.
		/// </summary>
		[DllImport("VELRETOROpGL.dll",EntryPoint="PdiagSetcolor", SetLastError=true)]
		public static extern void  PdiagSetcolor(int CutColR,int CutColG,int CutColB, int CutColIndex,
		                                        int HolderColR,int HolderColG,int HolderColB,int ShankColR,int ShankColG,int ShankColB,
		                                        int CutlenghtR,int CutlenghtG,int CutlenghtB,	int BackColR,int BackColG,int BackColB);

		/// <summary>
		/// Its integer result is kept in PdiagTMP.
		/// </summary>
		[DllImport("VELRETOROpGL.dll",EntryPoint="PdiagSetlight", SetLastError=true)]
		public static extern int PdiagSetlight(float lightdirectionX,float lightdirectionY,float lightdirectionZ,float AutoLHChangeTimegl 
											   ,float basiccontrastgl,float materialexponentc , float HQdrawTimeoutexp);

	
		/// <summary>
		/// All ten parameters are bool, so a swapped argument still compiles; the call order in
		/// SentSetupDatatoOpgl must follow this parameter order.
		/// </summary>
		[DllImport("VELRETOROpGL.dll",EntryPoint="PdiagSetcheck", SetLastError=true)]
		public static extern void PdiagSetcheck(bool checkshock, bool checktool, bool checklines, bool checkbasearea, bool CheckDent, bool CheckInvertXCoord, bool CheckInvertYCoord, bool CheckInvertZCoord, bool CheckChangeXYAXX, bool OctreeSolid);

		
		/// <summary>
		/// Reads SolidGraphPar.s3d into the static fields. A missing file, or a version above
		/// SolidGraphicsversionfsg, returns true and leaves the fields unchanged. A FormatException
		/// or EndOfStreamException returns false, and any fields read before the failure keep their
		/// new values. Other exceptions from File.Open propagate to the caller.
		/// </summary>
		public static bool LoadPar()
		{
			OpenGLSetupP = Config.PathNameConfig + "SolidGraphPar" + SolidParFileFilter;
			if(File.Exists(OpenGLSetupP))
			{
				try
				{
					using (BinaryReader BinRd = new BinaryReader(File.Open(OpenGLSetupP, FileMode.Open)))
					{
						int VersionSolidGraphics = 0;
						
						try
						{
							// The version Int32 decides which optional blocks follow.
							VersionSolidGraphics = BinRd.ReadInt32();
							if (VersionSolidGraphics <= SolidGraphicsversionfsg )
							{
								// The read order must match SaveTempOpglPar exactly, because the
								// file has no field tags.
								CubebaseareaSizeX = BinRd.ReadSingle();
								CubebaseareaSizeY = BinRd.ReadSingle();
								CubebaseareaSizeZ = BinRd.ReadSingle();
								
								CubeMinSizeX = BinRd.ReadSingle();
								CubeMinSizeY = BinRd.ReadSingle();
								CubeMinSizeZ = BinRd.ReadSingle();

								CubeMaxSizeX = BinRd.ReadSingle();
								CubeMaxSizeY = BinRd.ReadSingle();
								CubeMaxSizeZ = BinRd.ReadSingle();

								CubecoordsgcX = BinRd.ReadSingle();
								CubecoordsgcY = BinRd.ReadSingle();
								CubecoordsgcZ = BinRd.ReadSingle();					
								
								zeropointx = BinRd.ReadSingle();
								zeropointy = BinRd.ReadSingle();
								zeropointz = BinRd.ReadSingle();

								toolsizez = BinRd.ReadSingle();

								toolcolorr = BinRd.ReadSingle();
								toolcolorg = BinRd.ReadSingle();
								toolcolorb = BinRd.ReadSingle();

								toolcolorrl = BinRd.ReadSingle();
								toolcolorgl = BinRd.ReadSingle();
								toolcolorbl = BinRd.ReadSingle();

								shockcolorr = BinRd.ReadSingle();
								shockcolorg = BinRd.ReadSingle();
								shockcolorb = BinRd.ReadSingle();

								basiccolorrl = BinRd.ReadSingle();
								basiccolorgl = BinRd.ReadSingle();
								basiccolorbl = BinRd.ReadSingle();

								basicareacolorrl = BinRd.ReadSingle();
								basicareacolorgl = BinRd.ReadSingle();
								basicareacolorbl = BinRd.ReadSingle();

								// The background trio exists only in files of version 26 or later.
								// Reading it from an older file would shift every later field by
								// twelve bytes.
								if(VersionSolidGraphics > 25)
								{
									BackcolorRedRead   = BinRd.ReadInt32();
									BackcolorGreenRead = BinRd.ReadInt32();
									BackcolorBlueRead  = BinRd.ReadInt32();
								}
								SolidGraphics.STLandGchange = BinRd.ReadInt32();
								
								lightdirectionXfsg = BinRd.ReadSingle();
								lightdirectionYfsg = BinRd.ReadSingle();
								lightdirectionZfsg = BinRd.ReadSingle();
								
								AutoLHChangeTimefs = BinRd.ReadSingle();
								basiccontrastfsg = BinRd.ReadSingle();
								checklines = BinRd.ReadBoolean();//Toollines draw.
								checksoliddraw = BinRd.ReadBoolean();
								checktools = BinRd.ReadBoolean();
								checkVxyzfsg = BinRd.ReadBoolean();
								
								materialexponentfsg = BinRd.ReadSingle();
								HQdrawTimeoutCtrl = BinRd.ReadSingle();

								CheckInvertZCoord = BinRd.ReadBoolean();
								// Read into a local and discarded to stay aligned with one of the
								// three constant values SaveTempOpglPar writes.
								bool bBogus	    = BinRd.ReadBoolean();//earth mov.
								CheckDent = BinRd.ReadBoolean();//drawing plan
								checkbaseicAreaview = BinRd.ReadBoolean();
								bool bBogus2 = BinRd.ReadBoolean();//earth view.
								CheckChangeXYAXX = BinRd.ReadBoolean();
								bool bBogus3	    = BinRd.ReadBoolean();//CheckUpdatePlan

								xyzVcoord =  BinRd.ReadInt32();
								
								toolresolutioncrtld = BinRd.ReadInt32();
								
								HexaRot = BinRd.ReadSingle();
								
								graphicmousex = BinRd.ReadInt32();
								graphicmousey = BinRd.ReadInt32();
								grmouseenafsg = BinRd.ReadBoolean();
								BCcodeSave = BinRd.ReadInt32();
								
								CheckInvertXCoord = BinRd.ReadBoolean();
								CheckInvertYCoord = BinRd.ReadBoolean();

								//graphic mode change for solid

								checkshockfsg =  BinRd.ReadBoolean();
								BilletCube =     BinRd.ReadBoolean();
								BilletCyl =      BinRd.ReadBoolean();
								BilletHexa =     BinRd.ReadBoolean();
								
								BinRd.Close();
							
								try
								{
									// Derives the billet type once reading is done. If none of the
									// three flags is set, PdiagBtype keeps its previous value.
									PdiagDeg = 0;
									if(BilletCube)//cube.
									{
										PdiagBtype = 0;
									}
									else if(BilletCyl || BilletHexa)//Cyl or Hexa
									{
										// For round billets the Y extent is rebuilt from X: fx =
										// |min X| and fzz = |max X|, and Y becomes ±(fx+fzz)/2.
										// For example, min X -40 and max X 60 give Y from -50 to
										// 50, replacing the Y read from the file.
										float fx,fzz,rx;
										fx = (float)Math.Sqrt(CubeMinSizeX * CubeMinSizeX);
										fzz = (float)Math.Sqrt(CubeMaxSizeX * CubeMaxSizeX);
										
										CubeMaxSizeY = ( fx + fzz) / 2.0f; 
										CubeMinSizeY = -( fx + fzz) / 2.0f; 
										if(BilletHexa)//hexa
										{
											PdiagBtype = 2;
											//hexa deg
											PdiagDeg = HexaRot;

										}
										else//Cyl
										{
											PdiagBtype = 1;
										}
									}

								}
								catch(Exception ex)
								{
									SolidGraphics.errorbox(Convert.ToString(ex));
								}
								// Clamping runs after the derivation, so a Y value computed from
								// out-of-range X values is itself range-checked.
								checkdata();
								if(checknormtool == true)
								{
									checkcyltool = false;
								}
								if(checkcyltool == true)
								{
									checknormtool = false;
								}
							}
						}		
						catch(FormatException)
						{
							VersionSolidGraphics = 0;
							return false;
						}
						catch(EndOfStreamException)
						{
							VersionSolidGraphics = 0;
							return false;
						}
						
					}
				}	
				catch(FormatException)
				{
					return false;
				}	
			}
			return true;
		}
		/// <summary>
		/// loadsettdatafromMC(roughmill) & GRUNDSTUCK..(ボックス4*3 sizeカラー)tempファイルから。
		/// </summary>
		public static bool LoadParMC()
		{
			MCSetupP = Config.PathNameConfig + "SolidGraphMCPar" + SolidParFileFilter;

			if(File.Exists(MCSetupP))
			{
				try
				{
					using (BinaryReader BinRd = new BinaryReader(File.Open(MCSetupP, FileMode.Open)))
					{
						int VersionSolidGraphics = 0;
						
						try
						{
							VersionSolidGraphics = BinRd.ReadInt32();
							if (VersionSolidGraphics <= SolidGraphicsversionfsg )
							{
								SectionSplitterNumbox = BinRd.ReadInt32();
								
								MCTresholdangleTbox = BinRd.ReadSingle();
								if(VersionSolidGraphics > 21)
								{
									MinMoveBox = BinRd.ReadSingle();
								}
								
								// Also covers a MinMoveBox that was never read from the file,
								// replacing any negative value with 0.01.
								if(MinMoveBox < 0)
								{
									MinMoveBox = 0.01f;
								}
								atomicnumtextbox = BinRd.ReadSingle();
								maxErrornumtextbox = BinRd.ReadSingle();
								usernumtextbox1 = BinRd.ReadSingle();
								Resolution = BinRd.ReadSingle();
								
								CheckOctreeLine = BinRd.ReadBoolean();
								CheckOctreeSolid = BinRd.ReadBoolean();
								// Two booleans are read and discarded to match the two constant
								// false values SaveTempMCPar writes.
								bool bBogus	    = BinRd.ReadBoolean();//effective cutting length draw.
								bool bBogus2	= BinRd.ReadBoolean();//angle of disedge measur.							
								if(VersionSolidGraphics >= 24)
								{
									Transparent  = BinRd.ReadSingle();
								}
								if(VersionSolidGraphics >= 25)
								{
									DisEdgeAEna.CoordOn = BinRd.ReadInt32();
									DisEdgeAEna.CoordOff = BinRd.ReadInt32();
									DisEdgeAEna.DelayEnable = BinRd.ReadInt32();
								}
																
								// ReadString reads a length-prefixed string. Because the saver
								// writes the literal text "null" for a null filename, a reloaded
								// file yields that four-character string rather than null.
								SolidGraphics.STLFilename = BinRd.ReadString();
								SolidGraphics.InchorMetric =  BinRd.ReadInt32();
 
								// Reads 61 booleans into indices 1..61; index 0 is never stored.
								for(int i=1; i < 62; i++)
								{
									MCSwitch[i] = BinRd.ReadBoolean();
								}

								BinRd.Close();
							}
						}		
						catch(FormatException)
						{
							VersionSolidGraphics = 0;
							return false;
						}
						catch(EndOfStreamException)
						{
							VersionSolidGraphics = 0;
							return false;
						}
						
					}
				}	
				catch(FormatException)
				{
					return false;
				}	
			}
			return true;
		}


		#region ///TMP tempファイルに保存するModule

		/// <summary>
		/// Deletes and recreates SolidGraphMCPar.s3d in the newest layout, version first, in the
		/// order LoadParMC reads it. Any exception is reported through SolidGraphics.srMessage.Red
		/// and returns false.
		/// </summary>
		public static bool SaveTempMCPar()
		{
			try
			{
				OpenGLSetupP = Config.PathNameConfig + "SolidGraphMCPar" + SolidParFileFilter;

				if(File.Exists(OpenGLSetupP))
				{
					File.Delete(OpenGLSetupP);
				}

				using (BinaryWriter BinWr = new BinaryWriter(File.Open(OpenGLSetupP, FileMode.Create)))
				{
					BinWr.Write(SolidGraphicsversionfsg);

					BinWr.Write(SectionSplitterNumbox);
					BinWr.Write(MCTresholdangleTbox);
					BinWr.Write(MinMoveBox);
					BinWr.Write(atomicnumtextbox);
					BinWr.Write(maxErrornumtextbox);
					BinWr.Write(usernumtextbox1);
					BinWr.Write(Resolution);

					BinWr.Write(CheckOctreeLine);
					BinWr.Write(CheckOctreeSolid);
					// Placeholders kept so that LoadParMC's two discarded booleans stay in
					// position.
					BinWr.Write(false);
					BinWr.Write(false);//CheckUpdatePlan
					BinWr.Write(Transparent);

					BinWr.Write(DisEdgeAEna.CoordOn);
					BinWr.Write(DisEdgeAEna.CoordOff);
					BinWr.Write(DisEdgeAEna.DelayEnable);

					// A null filename is written as text, because BinaryWriter.Write(string)
					// throws on null.
					if(SolidGraphics.STLFilename == null)
					{
						BinWr.Write("null");
					}
					else
					{
						BinWr.Write(SolidGraphics.STLFilename);
					}
					BinWr.Write(SolidGraphics.InchorMetric);
					// Writes the same 61 switch slots, 1..61, that LoadParMC reads back.
					for(int i=1; i < 62; i++)
					{
						BinWr.Write(MCSwitch[i]);
					}
					BinWr.Close();
				}
			}

			catch(Exception ex)
			{
				SolidGraphics.srMessage.Red  = Convert.ToString(ex);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Deletes and recreates SolidGraphPar.s3d in LoadPar's order, always including the
		/// background trio. It writes the live BackcolorRed, Green and Blue, not the *Read copies.
		/// Exceptions are reported through srMessage.Red and return false.
		/// </summary>
		public static bool SaveTempOpglPar()
		{
			try
			{
				OpenGLSetupP = Config.PathNameConfig + "SolidGraphPar" + SolidParFileFilter;

				if(File.Exists(OpenGLSetupP))
				{
					File.Delete(OpenGLSetupP);
				}

				using (BinaryWriter BinWr = new BinaryWriter(File.Open(OpenGLSetupP, FileMode.Create)))
				{
					BinWr.Write(SolidGraphicsversionfsg);

					BinWr.Write(CubebaseareaSizeX);
					BinWr.Write(CubebaseareaSizeY);
					BinWr.Write(CubebaseareaSizeZ);

					BinWr.Write(CubeMinSizeX);
					BinWr.Write(CubeMinSizeY);
					BinWr.Write(CubeMinSizeZ);

					BinWr.Write(CubeMaxSizeX);
					BinWr.Write(CubeMaxSizeY);
					BinWr.Write(CubeMaxSizeZ);

					BinWr.Write(CubecoordsgcX);
					BinWr.Write(CubecoordsgcY);
					BinWr.Write(CubecoordsgcZ);
					
					BinWr.Write(zeropointx);
					BinWr.Write(zeropointy);
					BinWr.Write(zeropointz);

					BinWr.Write(toolsizez);

					BinWr.Write(toolcolorr);
					BinWr.Write(toolcolorg);
					BinWr.Write(toolcolorb);

					BinWr.Write(toolcolorrl);
					BinWr.Write(toolcolorgl);
					BinWr.Write(toolcolorbl);

					BinWr.Write(shockcolorr);
					BinWr.Write(shockcolorg);
					BinWr.Write(shockcolorb);

					BinWr.Write(basiccolorrl);
					BinWr.Write(basiccolorgl);
					BinWr.Write(basiccolorbl);

					BinWr.Write(basicareacolorrl);
					BinWr.Write(basicareacolorgl);
					BinWr.Write(basicareacolorbl);

					BinWr.Write(BackcolorRed);
					BinWr.Write(BackcolorGreen);
					BinWr.Write(BackcolorBlue);

					BinWr.Write((SolidGraphics.STLandGchange));
					
					BinWr.Write(lightdirectionXfsg);
					BinWr.Write(lightdirectionYfsg);
					BinWr.Write(lightdirectionZfsg);
					
					BinWr.Write(AutoLHChangeTimefs);
					BinWr.Write(basiccontrastfsg);
					BinWr.Write(checklines);
					BinWr.Write(checksoliddraw);
					BinWr.Write(checktools);
					BinWr.Write(checkVxyzfsg);
					
					BinWr.Write(materialexponentfsg);
					BinWr.Write(HQdrawTimeoutCtrl);
					
					BinWr.Write(CheckInvertZCoord);
					// One of three constant values that fill the positions LoadPar reads and
					// discards.
					BinWr.Write(true); //Move machine space
					BinWr.Write(CheckDent);//drawing plan
					BinWr.Write(checkbaseicAreaview);
					BinWr.Write(true);//camera earth space.
					BinWr.Write(CheckChangeXYAXX);
					BinWr.Write(true);//Update plan
					
					BinWr.Write(xyzVcoord);

					BinWr.Write(toolresolutioncrtld);

					BinWr.Write(HexaRot);

					BinWr.Write(graphicmousex);
					BinWr.Write(graphicmousey);
					BinWr.Write(grmouseenafsg);
					BinWr.Write(BCcodeSave);
					
					BinWr.Write(CheckInvertXCoord);
					BinWr.Write(CheckInvertYCoord);

					//graphic mode change for solid
					BinWr.Write(checkshockfsg);
					BinWr.Write(BilletCube);
					BinWr.Write(BilletCyl);
					BinWr.Write(BilletHexa);
					
					BinWr.Close();
				}
			}

			catch(Exception ex)
			{
				SolidGraphics.srMessage.Red  = Convert.ToString(ex);
				return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Raises SendPdiadSetup and returns the PdiagSetlight result stored by the previous send.
		/// </summary>
		public static int Pdiagreadsetup()
		{
			SendPdiadSetup = true;

			return PdiagTMP;
		}

		/// <summary>
		/// Pushes all settings to the native library in this order: flags, lighting, the 18 colour
		/// slots, MC switches, then MC parameters, and finally clears SendPdiadSetup. PdiagBtype
		/// and the billet corners only update the change baseline here; they are not passed to the
		/// library by this method.
		/// </summary>
		public static void SentSetupDatatoOpgl()
		{
			PdiagSetcheck(checkshockfsg,checktools,checklines,checkbaseicAreaview,CheckDent,
			              CheckInvertXCoord, CheckInvertYCoord, CheckInvertZCoord, CheckChangeXYAXX, CheckOctreeSolid);

			PdiagTMP = PdiagSetlight(lightdirectionXfsg,lightdirectionYfsg,lightdirectionZfsg,AutoLHChangeTimefs,basiccontrastfsg,materialexponentfsg,HQdrawTimeoutCtrl);

			// The cut colour arrays supply one colour per slot 0..17; holder, shank, cut-length
			// and background are sent unchanged in each of the 18 calls.
			for(int i = 0; i<18; i++)
			{
				PdiagSetcolor( CutColorR[i], CutColorG[i], CutColorB[i],i,
				              Holder[0], Holder[1], Holder[2], Shank[0],Shank[1],Shank[2],
				              CutLength[0],CutLength[1],CutLength[2],BackcolorRed,BackcolorGreen,BackcolorBlue);
			}


			// Floats are compared exactly, so any nonzero difference counts as a change.
			if(prePdiagBtype != PdiagBtype
			   || CubeMinSizeX != preCubeMinSizeX || CubeMinSizeY != preCubeMinSizeY || CubeMinSizeZ != preCubeMinSizeZ
			   || CubeMaxSizeX != preCubeMaxSizeX || CubeMaxSizeY != preCubeMaxSizeY || CubeMaxSizeZ != preCubeMaxSizeZ
			   || zeropointx != prezeropointx ||  zeropointy != prezeropointy || zeropointz != prezeropointz
			   || SetGrZPfs != preSetGrZPfs
			  )
			{
				preCubeMinSizeX = CubeMinSizeX;preCubeMinSizeY = CubeMinSizeY;preCubeMinSizeZ = CubeMinSizeZ;
				preCubeMaxSizeX = CubeMaxSizeX;preCubeMaxSizeY = CubeMaxSizeY;preCubeMaxSizeZ = CubeMaxSizeZ;
				
				prezeropointx = zeropointx;prezeropointy = zeropointy;
				prezeropointz = zeropointz;

				preSetGrZPfs = SetGrZPfs;
				
				prePdiagBtype = PdiagBtype;
			}
			// Index 0 is skipped, matching the persisted range 1..61.
			for(int i = 1; i < 62; i++)
			{
				PdiagMcSwitchSetup(MCSwitch[i],i);
			}
			PdiagMCDataSetup(SectionSplitterNumbox,MCTresholdangleTbox,MinMoveBox,atomicnumtextbox,maxErrornumtextbox,usernumtextbox1,
			                 Resolution,Transparent);
			
			SendPdiadSetup = false;
		}

		/// <summary>
		/// Public entry point for the setup dialog.
		/// </summary>
		public static void OpenSetup()
		{
			setupsolid();
		}


   
		/// <summary>
		/// 0 unless the billet is hexagonal, in which case it takes HexaRot.
		/// </summary>
		public static float PdiagDeg = 0;//billetdegkyoyu
		/// <summary>
		/// Billet type code set by LoadPar and setupsolid: 0 cube, 1 cylinder, 2 hexagon.
		/// </summary>
		public static int PdiagBtype = 0;//縛glcylsizecontrol.cs

		public static int SectionSplitterNumbox = 0;

		/// <summary>
		/// The MC parameters below are persisted in SolidGraphMCPar.s3d and sent through
		/// PdiagMCDataSetup.
		/// </summary>
		static float atomicnumtextbox = 0.05f; 
		static float maxErrornumtextbox = 0.01f;
		public static float usernumtextbox1 = 1f;

		public static float Resolution = 64;
		public static float Transparent = 0.7f;

		public static float MCTresholdangleTbox = 0.93f;
		/// <summary>
		/// LoadParMC replaces negative values with 0.01.
		/// </summary>
		public static float MinMoveBox = 0.01f;

		/// <summary>
		/// 62 slots, of which 1..61 are persisted and sent. The dialog exchanges 1..3 and 5..60, so
		/// slots 4 and 61 are not edited there. The constructor sets slot 4 to true.
		/// </summary>
		public static bool [] MCSwitch = new bool[62];

		public static bool ufold = false;
		public static bool AutoClear = false;
		public static bool bNolimit = false;

		/// <summary>
		/// No method in this class writes these arrays; SentSetupDatatoOpgl sends their contents,
		/// which are zeros by default.
		/// </summary>
		public static int [] CutColorR = new int [18];
		public static int [] CutColorG = new int [18];
		public static int [] CutColorB = new int [18];
		
		/// <summary>
		/// Three entries each, used as red, green and blue in the PdiagSetcolor arguments.
		/// </summary>
		public static int [] Shank = new int [3];
		public static int [] Holder = new int [3];
		public static int [] CutLength = new int [3];

		/// <summary>
		/// Three integers stored in the MC file from version 25 onward.
		/// </summary>
		public struct sDisEdgeautoEna
		{
			public int CoordOn;
			public int CoordOff;
			public int DelayEnable;
		}
		public static sDisEdgeautoEna DisEdgeAEna;

		/// <summary>
		/// Runs the setup dialog. It first raises SendPdiadSetup, then fills the dialog from the
		/// static fields. Only on OK does it copy the values back and save both files; after any
		/// result it recomputes the billet type, clamps with checkdata and raises the flag again.
		/// </summary>
		private static void setupsolid()
		{
			SendPdiadSetup = true;

			//if iside32 camera space billet differerence.
			BilletCube = false;
			BilletCyl = false;
			BilletHexa = false;

			// BBodyType is never assigned in this class, so with its initial 0 this branch selects
			// the cube.
			if(BBodyType == 2)
			{
				BilletHexa = true;
			}
			else if(BBodyType== 1)
			{
				BilletCyl = true;
			}
			else
			{
				BilletCube = true;
			}
			// The local variable shares its name with this method; the dialog is disposed at the
			// end.
			CsgParamsDialog setupsolid = new CsgParamsDialog();
			setupsolid.InvertXCoord = CheckInvertXCoord;
			setupsolid.InvertYCoord = CheckInvertYCoord;
			setupsolid.InvertZCoord = CheckInvertZCoord;
			setupsolid.ChangeCoordXY = CheckChangeXYAXX;

			// Clears the dialog's error state before showing it, so perror reflects only this run.
			setupsolid.Parerr = 0;
			setupsolid.Paramerror = false;
			setupsolid.SolidGraphicsVersion = SolidGraphicsversionfsg;

			setupsolid.CubecoordX = CubecoordsgcX;
			setupsolid.CubecoordY = CubecoordsgcY;
			setupsolid.CubecoordZ = CubecoordsgcZ;

			setupsolid.basicareasizex = CubebaseareaSizeX;
			setupsolid.basicareasizey = CubebaseareaSizeY;
			setupsolid.basicareasizez = CubebaseareaSizeZ;

			setupsolid.ToolResolutioParamd = toolresolutioncrtld;

			setupsolid.toolcscolorr = toolcolorr;
			setupsolid.toolcscolorg = toolcolorg;
			setupsolid.toolcscolorb = toolcolorb;

			setupsolid.toolcscolorrl = toolcolorrl;
			setupsolid.toolcscolorgl = toolcolorgl;
			setupsolid.toolcscolorbl = toolcolorbl;

			setupsolid.shockcolorR = shockcolorr;
			setupsolid.shockcolorG = shockcolorg;
			setupsolid.shockcolorB = shockcolorb;

			setupsolid.basiccolorR = basiccolorrl;
			setupsolid.basiccolorG = basiccolorgl;
			setupsolid.basiccolorB = basiccolorbl;

			setupsolid.basicareacolorR = basicareacolorrl;
			setupsolid.basicareacolorG = basicareacolorgl;
			setupsolid.basicareacolorB = basicareacolorbl;
			
			setupsolid.BackColorRed= BackcolorRed;
			setupsolid.BackColorGreen= BackcolorGreen;
			setupsolid.BackColorBlue = BackcolorBlue;

			setupsolid.LighdirectionXe = lightdirectionXfsg;
			setupsolid.LighdirectionYe = lightdirectionYfsg;
			setupsolid.LighdirectionZe = lightdirectionZfsg;
			setupsolid.AutoLHChangeTime = AutoLHChangeTimefs;
			setupsolid.basiccontrast = basiccontrastfsg;

			setupsolid.HQdrawtimeout = HQdrawTimeoutCtrl;

			setupsolid.materialexp = materialexponentfsg;
			setupsolid.graphicmousenable = grmouseenafsg;

			setupsolid.checkshockdraw = checkshockfsg;
			setupsolid.checkbasicarea = checkbaseicAreaview;

			setupsolid.CheckDent = CheckDent;
			setupsolid.CheckDrawTime = CheckDrawTime;

			setupsolid.SectionSplitterNumboxc = SectionSplitterNumbox;

			setupsolid.MCTresholdangleTbox = MCTresholdangleTbox;

			setupsolid.atomicnumtextboxc = atomicnumtextbox;
			setupsolid.maxErrornumtextboxc = maxErrornumtextbox;
			setupsolid.usernumtextbox1c = usernumtextbox1;
			setupsolid.Resolutionc = Resolution;

			// Slot 4 is skipped here and in the copy-back below.
			setupsolid.MCSwitch1c = MCSwitch[1];
			setupsolid.MCSwitch2c = MCSwitch[2];
			setupsolid.MCSwitch3c = MCSwitch[3];
			setupsolid.MCSwitch5c = MCSwitch[5];
			setupsolid.MCSwitch6c = MCSwitch[6];
			setupsolid.MCSwitch7c = MCSwitch[7];
			setupsolid.MCSwitch8c = MCSwitch[8];
			setupsolid.MCSwitch9c = MCSwitch[9];
			setupsolid.MCSwitch10c = MCSwitch[10];
			setupsolid.MCSwitch11c = MCSwitch[11];
			setupsolid.MCSwitch12c = MCSwitch[12];
			setupsolid.MCSwitch13c = MCSwitch[13];
			setupsolid.MCSwitch14c = MCSwitch[14];
			setupsolid.MCSwitch15c = MCSwitch[15];
			setupsolid.MCSwitch16c = MCSwitch[16];
			setupsolid.MCSwitch17c = MCSwitch[17];
			setupsolid.MCSwitch18c = MCSwitch[18];
			setupsolid.MCSwitch19c = MCSwitch[19];
			setupsolid.MCSwitch20c = MCSwitch[20];
			setupsolid.MCSwitch21c = MCSwitch[21];
			setupsolid.MCSwitch22c = MCSwitch[22];
			setupsolid.MCSwitch23c = MCSwitch[23];
			setupsolid.MCSwitch24c = MCSwitch[24];
			setupsolid.MCSwitch25c = MCSwitch[25];
			setupsolid.MCSwitch26c = MCSwitch[26];
			setupsolid.MCSwitch27c = MCSwitch[27];
			setupsolid.MCSwitch28c = MCSwitch[28];
			setupsolid.MCSwitch29c = MCSwitch[29];
			setupsolid.MCSwitch30c = MCSwitch[30];
			setupsolid.MCSwitch31c = MCSwitch[31];
			setupsolid.MCSwitch32c = MCSwitch[32];
			setupsolid.MCSwitch33c = MCSwitch[33];
			setupsolid.MCSwitch34c = MCSwitch[34];
			setupsolid.MCSwitch35c = MCSwitch[35];
			setupsolid.MCSwitch36c = MCSwitch[36];
			setupsolid.MCSwitch37c = MCSwitch[37];
			setupsolid.MCSwitch38c = MCSwitch[38];
			setupsolid.MCSwitch39c = MCSwitch[39];
			setupsolid.MCSwitch40c = MCSwitch[40];
			setupsolid.MCSwitch41c = MCSwitch[41];
			setupsolid.MCSwitch42c = MCSwitch[42];
			setupsolid.MCSwitch43c = MCSwitch[43];
			setupsolid.MCSwitch44c = MCSwitch[44];
			setupsolid.MCSwitch45c = MCSwitch[45];
			setupsolid.MCSwitch46c = MCSwitch[46];
			setupsolid.MCSwitch47c = MCSwitch[47];
			setupsolid.MCSwitch48c = MCSwitch[48];
			setupsolid.MCSwitch49c = MCSwitch[49];
			setupsolid.MCSwitch50c = MCSwitch[50];
			setupsolid.MCSwitch51c = MCSwitch[51];
			setupsolid.MCSwitch52c = MCSwitch[52];
			setupsolid.MCSwitch53c = MCSwitch[53];
			setupsolid.MCSwitch54c = MCSwitch[54];
			setupsolid.MCSwitch55c = MCSwitch[55];
			setupsolid.MCSwitch56c = MCSwitch[56];
			setupsolid.MCSwitch57c = MCSwitch[57];
			setupsolid.MCSwitch58c = MCSwitch[58];
			setupsolid.MCSwitch59c = MCSwitch[59];
			setupsolid.MCSwitch60c = MCSwitch[60];

			// On Cancel none of the fields change and nothing is saved, but the code after this
			// block still runs.
			if(setupsolid.ShowDialog() == DialogResult.OK)
			{
				perror = setupsolid.Paramerror;

				// Line drawing of the octree is switched off whenever the dialog is confirmed.
				CheckOctreeLine = false;
				CheckInvertXCoord = setupsolid.InvertXCoord;
				CheckInvertYCoord = setupsolid.InvertYCoord;
				CheckInvertZCoord = setupsolid.InvertZCoord;
				CheckChangeXYAXX = setupsolid.ChangeCoordXY;

				CubecoordsgcX = setupsolid.CubecoordX;
				CubecoordsgcY = setupsolid.CubecoordY;
				CubecoordsgcZ = setupsolid.CubecoordZ;


				CubebaseareaSizeX = setupsolid.basicareasizex;
				CubebaseareaSizeY = setupsolid.basicareasizey;
				CubebaseareaSizeZ = setupsolid.basicareasizez;

				graphicmousex = setupsolid.graphicmousex;
				graphicmousey = setupsolid.graphicmousey;
				grmouseenafsg = setupsolid.graphicmousenable;


				toolresolutioncrtld = setupsolid.ToolResolutioParamd;

				toolcolorr = setupsolid.toolcscolorr;
				toolcolorg = setupsolid.toolcscolorg;
				toolcolorb = setupsolid.toolcscolorb;

				toolcolorrl = setupsolid.toolcscolorrl;
				toolcolorgl = setupsolid.toolcscolorgl;
				toolcolorbl = setupsolid.toolcscolorbl;

				shockcolorr = setupsolid.shockcolorR;
				shockcolorg = setupsolid.shockcolorG;
				shockcolorb = setupsolid.shockcolorB;

				basiccolorrl = setupsolid.basiccolorR;
				basiccolorgl = setupsolid.basiccolorG;
				basiccolorbl = setupsolid.basiccolorB;
				basicareacolorrl = setupsolid.basicareacolorR;
				basicareacolorgl = setupsolid.basicareacolorG;
				basicareacolorbl = setupsolid.basicareacolorB;


				BackcolorRed= setupsolid.BackColorRed;
				BackcolorGreen= setupsolid.BackColorGreen;
				BackcolorBlue = setupsolid.BackColorBlue;


				lightdirectionXfsg = setupsolid.LighdirectionXe;
				lightdirectionYfsg = setupsolid.LighdirectionYe;
				lightdirectionZfsg = setupsolid.LighdirectionZe;
				AutoLHChangeTimefs = setupsolid.AutoLHChangeTime;
				basiccontrastfsg = setupsolid.basiccontrast;
				materialexponentfsg = setupsolid.materialexp;

				HQdrawTimeoutCtrl = setupsolid.HQdrawtimeout;


				checkshockfsg = setupsolid.checkshockdraw;
				checkbaseicAreaview = setupsolid.checkbasicarea;

				CheckDent = setupsolid.CheckDent;
				CheckDrawTime = setupsolid.CheckDrawTime;

				SectionSplitterNumbox = setupsolid.SectionSplitterNumboxc;
				MCTresholdangleTbox = setupsolid.MCTresholdangleTbox;

				atomicnumtextbox = setupsolid.atomicnumtextboxc;
				maxErrornumtextbox = setupsolid.maxErrornumtextboxc;
				usernumtextbox1 = setupsolid.usernumtextbox1c;
				Resolution = setupsolid.Resolutionc;

				MCSwitch[1] = setupsolid.MCSwitch1c;
				MCSwitch[2] = setupsolid.MCSwitch2c;
				MCSwitch[3] = setupsolid.MCSwitch3c;

				MCSwitch[5] = setupsolid.MCSwitch5c;
				MCSwitch[6] = setupsolid.MCSwitch6c;
				MCSwitch[7] = setupsolid.MCSwitch7c;
				MCSwitch[8] = setupsolid.MCSwitch8c;
				MCSwitch[9] = setupsolid.MCSwitch9c;
				MCSwitch[10] = setupsolid.MCSwitch10c;
				MCSwitch[11] = setupsolid.MCSwitch11c;
				MCSwitch[12] = setupsolid.MCSwitch12c;
				MCSwitch[13] = setupsolid.MCSwitch13c;
				MCSwitch[14] = setupsolid.MCSwitch14c;
				MCSwitch[15] = setupsolid.MCSwitch15c;
				MCSwitch[16] = setupsolid.MCSwitch16c;
				MCSwitch[17] = setupsolid.MCSwitch17c;
				MCSwitch[18] = setupsolid.MCSwitch18c;
				MCSwitch[19] = setupsolid.MCSwitch19c;
				MCSwitch[20] = setupsolid.MCSwitch20c;
				MCSwitch[21] = setupsolid.MCSwitch21c;
				MCSwitch[22] = setupsolid.MCSwitch22c;
				MCSwitch[23] = setupsolid.MCSwitch23c;
				MCSwitch[24] = setupsolid.MCSwitch24c;
				MCSwitch[25] = setupsolid.MCSwitch25c;
				MCSwitch[26] = setupsolid.MCSwitch26c;
				MCSwitch[27] = setupsolid.MCSwitch27c;
				MCSwitch[28] = setupsolid.MCSwitch28c;
				MCSwitch[29] = setupsolid.MCSwitch29c;
				MCSwitch[30] = setupsolid.MCSwitch30c;
				MCSwitch[31] = setupsolid.MCSwitch31c;
				MCSwitch[32] = setupsolid.MCSwitch32c;
				MCSwitch[33] = setupsolid.MCSwitch33c;
				MCSwitch[34] = setupsolid.MCSwitch34c;
				MCSwitch[35] = setupsolid.MCSwitch35c;
				MCSwitch[36] = setupsolid.MCSwitch36c;
				MCSwitch[37] = setupsolid.MCSwitch37c;
				MCSwitch[38] = setupsolid.MCSwitch38c;
				MCSwitch[39] = setupsolid.MCSwitch39c;
				MCSwitch[40] = setupsolid.MCSwitch40c;
				MCSwitch[41] = setupsolid.MCSwitch41c;
				MCSwitch[42] = setupsolid.MCSwitch42c;
				MCSwitch[43] = setupsolid.MCSwitch43c;
				MCSwitch[44] = setupsolid.MCSwitch44c;
				MCSwitch[45] = setupsolid.MCSwitch45c;
				MCSwitch[46] = setupsolid.MCSwitch46c;
				MCSwitch[47] = setupsolid.MCSwitch47c;
				MCSwitch[48] = setupsolid.MCSwitch48c;
				MCSwitch[49] = setupsolid.MCSwitch49c;
				MCSwitch[50] = setupsolid.MCSwitch50c;
				MCSwitch[51] = setupsolid.MCSwitch51c;
				MCSwitch[52] = setupsolid.MCSwitch52c;
				MCSwitch[53] = setupsolid.MCSwitch53c;
				MCSwitch[54] = setupsolid.MCSwitch54c;
				MCSwitch[55] = setupsolid.MCSwitch55c;
				MCSwitch[56] = setupsolid.MCSwitch56c;
				MCSwitch[57] = setupsolid.MCSwitch57c;
				MCSwitch[58] = setupsolid.MCSwitch58c;
				MCSwitch[59] = setupsolid.MCSwitch59c;
				MCSwitch[60] = setupsolid.MCSwitch60c;
																
				// The MC file is saved first, then the display file; each reports its own failure
				// through srMessage.Red.
				SaveTempMCPar();
				SaveTempOpglPar();
		
			}


			// Unlike LoadPar, the Y extent is not recomputed here, and hexagon is the fallback
			// when neither the cube nor the cylinder flag is set.
			PdiagDeg = 0;
			
			if(BilletCube == true)//cube.
			{
				PdiagBtype = 0;
			}
			else if(BilletCyl == true)//Cyl.
			{
				PdiagBtype = 1;
			}
			else//hexa
			{
				PdiagBtype = 2;
				//hexa deg
				PdiagDeg = HexaRot;
			}
			
			checkdata();
			if(checknormtool == true)
			{
				checkcyltool = false;
			}
			if(checkcyltool == true)
			{
				checknormtool = false;
			}

			// Disposed only after all values have been read from it.
			setupsolid.Dispose();

			// The return value is discarded; the call serves to raise SendPdiadSetup.
			Pdiagreadsetup();

		}
  
		/// <summary>
		/// Every construction sets MCSwitch[4] on the shared static array. If LoadParMC runs
		/// afterwards, the value from the file replaces it.
		/// </summary>
		public SolidGraphCtrl()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			// Slot 4 is not exposed by the dialog, so this is the only place in the class that
			// sets it.
			MCSwitch[4] = true;
		}


		/// <summary>
		/// Check solid data
		/// </summary>
		public static bool checkdata()
		{
			//data check
			if(CubeMinSizeX < -3000 || CubeMinSizeX > 3000)
			{
				// For example, a stored CubeMinSizeX of 3500 fails this test and becomes -50. Each
				// value is checked and reset independently, and the method always returns true.
				CubeMinSizeX = -50;
			}
			if(CubeMinSizeY < -3000 || CubeMinSizeY > 3000)
			{
				CubeMinSizeY = -50;
			}
			if(CubeMinSizeZ < -3000 || CubeMinSizeZ > 3000)
			{
				CubeMinSizeZ = -50;
			}
			if(CubeMaxSizeX < -3000 || CubeMaxSizeX > 3000)
			{
				CubeMaxSizeX = 50;
			}
			if(CubeMaxSizeY < -3000 || CubeMaxSizeY > 3000)
			{
				CubeMaxSizeY = 50;
			}
			if(CubeMaxSizeZ < -3000 || CubeMaxSizeZ > 3000)
			{
				CubeMaxSizeZ = 50;
			}
			if(CubecoordsgcX < -3000 || CubecoordsgcX > 3000)
			{
				CubecoordsgcX = 0;
			}
			if(CubecoordsgcY < -3000 || CubecoordsgcY > 3000)
			{
				CubecoordsgcY = 0;
			}
			if(CubecoordsgcZ < -3000 || CubecoordsgcZ > 3000)
			{
				CubecoordsgcZ = 0;
			}
			if(zeropointx < -3000 || zeropointx > 3000)
			{
				zeropointx = 0;
			}
			if(zeropointy < -3000 || zeropointy > 3000)
			{
				zeropointy = 0;
			}
			if(zeropointz < -3000 || zeropointz > 3000)
			{
				zeropointz = 0;
			}
			
			// Reset values for the colour trios are fixed per channel and need not match the field
			// initializers.
			if(toolcolorrl < 0 || toolcolorrl > 255)
			{
				toolcolorrl = 200;
			}
			if(toolcolorgl < 0 || toolcolorgl > 255)
			{
				toolcolorgl = 0;
			}
			if(toolcolorbl < 0 || toolcolorbl > 255)
			{
				toolcolorbl = 0;
			}
			if(shockcolorr < 0 || shockcolorr > 255)
			{
				shockcolorr = 0;
			}
			if(shockcolorg < 0 || shockcolorg > 255)
			{
				shockcolorg = 0;
			}
			if(shockcolorb < 0 || shockcolorb > 255)
			{
				shockcolorb = 200;
			}
			if(basiccolorrl < 0 || basiccolorrl > 255)
			{
				basiccolorrl = 200;
			}
			if(basiccolorgl < 0 || basiccolorgl > 255)
			{
				basiccolorgl = 200;
			}
			if(basiccolorbl < 0 || basiccolorbl > 255)
			{
				basiccolorbl = 200;
			}
			
			if(AutoLHChangeTimefs < 0 || AutoLHChangeTimefs > 3000)
			{
				AutoLHChangeTimefs = 200;
			}
			if(basiccontrastfsg < -30 || basiccontrastfsg > 1000)
			{
				basiccontrastfsg = 100;
			}

			if(HQdrawTimeoutCtrl < 50 || HQdrawTimeoutCtrl > 2000)
			{
				HQdrawTimeoutCtrl = 300;
			}

			return true;
		}

		
		/// <summary>
		/// Repaints velretorPanel2 only when the live background differs from the last applied one,
		/// then records it and returns true. Otherwise it returns false. Color.FromArgb throws
		/// ArgumentException for a channel outside 0..255, and nothing here checks the range.
		/// </summary>
		public bool  ChangeControlsBacKcolor()
		{
			if (BackcolorRedprev != BackcolorRed
			    ||BackcolorGreenprev != BackcolorGreen
			    ||BackcolorBlueprev != BackcolorBlue
			    )
			{
				velretorPanel2.BackColor = Color.FromArgb(BackcolorRed, BackcolorGreen, BackcolorBlue);

				BackcolorRedprev = BackcolorRed;
				BackcolorGreenprev = BackcolorGreen;
				BackcolorBlueprev = BackcolorBlue;

				return true;
			}
			return false;
		}

		private void HqSolidPrBar_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Attached to velretorPanel2.Paint in InitializeComponent; it does nothing.
		/// </summary>
		private void velretorPanel2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Attached to this control's Load event; it does nothing.
		/// </summary>
		private void SolidGraphCtrl_Load(object sender, System.EventArgs e)
		{
		
		}
#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。コードの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose, not during
			// finalization.
			if(disposing)
				if (components != null)
				{
					components.Dispose();
				}
			base.Dispose(disposing);
		}
		
		
		/// <summary>
		/// Designer container that owns velretorPanel2 and is disposed in Dispose.
		/// </summary>
		private IContainer components;
		public VELRETORLabel toolnumber;
		private VELRETORLabel velretorLabel1;
		public VELRETORPanel velretorPanel2;
		
		/// <summary>
		/// Builds the child controls. Only velretorPanel2 is added to Controls, docked to the top.
		/// The control starts disabled and scales by DPI from a 168 dpi design base.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.velretorPanel2 = new TelmeDor.VELRETORPanel(this.components);
			this.toolnumber = new TelmeDor.VELRETORLabel();
			this.velretorLabel1 = new TelmeDor.VELRETORLabel();
			this.SuspendLayout();
			// 
			// velretorPanel2
			// 
			this.velretorPanel2.AutoSize = true;
			this.velretorPanel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.velretorPanel2.BorderColor = System.Drawing.SystemColors.ControlLightLight;
			this.velretorPanel2.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.velretorPanel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.velretorPanel2.Location = new System.Drawing.Point(0, 0);
			this.velretorPanel2.Margin = new System.Windows.Forms.Padding(5);
			this.velretorPanel2.Name = "velretorPanel2";
			this.velretorPanel2.Size = new System.Drawing.Size(134, 0);
			this.velretorPanel2.TabIndex = 0;
			this.velretorPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.velretorPanel2_Paint);
			// 
			// toolnumber
			// 
			this.toolnumber.BackColor = System.Drawing.Color.White;
			this.toolnumber.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.toolnumber.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.toolnumber.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.toolnumber.Location = new System.Drawing.Point(127, 44);
			this.toolnumber.MultiLine = false;
			this.toolnumber.Name = "toolnumber";
			this.toolnumber.ScrollEnable = false;
			this.toolnumber.Size = new System.Drawing.Size(25, 18);
			this.toolnumber.TabIndex = 98;
			this.toolnumber.Text = "toolnumber";
			this.toolnumber.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MC;
			this.toolnumber.TextImage = null;
			this.toolnumber.TextMarquee = false;
			this.toolnumber.VisibleAllText = true;
			// 
			// velretorLabel1
			// 
			this.velretorLabel1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.velretorLabel1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.velretorLabel1.Location = new System.Drawing.Point(0, 10);
			this.velretorLabel1.MultiLine = false;
			this.velretorLabel1.Name = "velretorLabel1";
			this.velretorLabel1.ScrollEnable = false;
			this.velretorLabel1.Size = new System.Drawing.Size(71, 10);
			this.velretorLabel1.TabIndex = 148;
			this.velretorLabel1.Text = "velretorLabel1";
			this.velretorLabel1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MC;
			this.velretorLabel1.TextImage = null;
			this.velretorLabel1.TextMarquee = false;
			this.velretorLabel1.VisibleAllText = true;
			// 
			// SolidGraphCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(168F, 168F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.velretorPanel2);
			this.Enabled = false;
			this.ForeColor = System.Drawing.Color.White;
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "SolidGraphCtrl";
			this.Size = new System.Drawing.Size(134, 54);
			this.Load += new System.EventHandler(this.SolidGraphCtrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
