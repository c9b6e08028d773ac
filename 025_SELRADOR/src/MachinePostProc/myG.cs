/*
 * Holds the text fragments from which NC program lines are assembled: G and M code words,
 * separators, macro variable prefixes and small wrappers for bracketed expressions and comments.
 * Most members are compile-time constants. The C-axis and spindle M codes are built from values in
 * myParams. A long table of MacroNameConv entries pairs G code words with macro names, grouped
 * into engraving characters, internal milling steps, milling cycles and turning macros whose code
 * word is empty. Every member is static, so the class is used without an instance.
 */
using System;
using SELRADOR.Macro;

namespace SELRADOR.MachinePostProc
{
    /// <summary>
    /// Code words of the preparatory functions (G codes) and miscellaneous functions (M codes)
    /// and the macro name conversions
    /// </summary>
    public class myG
    {
        /// <summary>
        /// Bare prefix for M words whose number is supplied elsewhere.
        /// </summary>
        public const string MCode = "M";
        /// <summary>
        /// These field initializers run once, when the type is first used, so they keep the
        /// myParams values of that moment; an empty parameter yields "M" alone.
        /// </summary>
        public static string MCodeCAxOn = "M" + myParams.mCodeCAxOn; 
        /// <summary>
        /// As a property, unlike the fields around it, this reads myParams on every access, and an
        /// empty parameter gives an empty string instead of a lone "M".
        /// </summary>
        public static string MCodeCAxOff { get { if (myParams.mCodeCAxOff == "") return ""; else return "M" + myParams.mCodeCAxOff; } } 
        /// <summary>
        /// The spindle activation codes S1 to S3 follow the same one-time rule as MCodeCAxOn.
        /// </summary>
        public static string MCodeS1Act = "M" + myParams.mCodeS1Act;
        public static string MCodeS2Act = "M" + myParams.mCodeS2Act;
        public static string MCodeS3Act = "M" + myParams.mCodeS3Act;
        /// <summary>
        /// G00 is a preparatory function that indicates how the axes are moved
        /// from the current position to the programmed one.
        /// </summary>
        public const string Rapid = "G0";
        /// <summary>
        /// G01 Selects a linear interpolation and the movement speed is F.
        /// </summary>
        public const string LinInt = "G1";
        /// <summary>
        /// Selects a circular interpolation in the clockwise direction, the counterpart of CirCCW.
        /// </summary>
        public const string CirCW = "G2";
        /// <summary>
        /// G03 Selects a circular interpolation in the counterclockwise direction.
        /// </summary>
        public const string CirCCW = "G3";
        public const string G5_1 = "G5.1";
        /// <summary>
        /// G 53 Moves the tools (axes) to a given position in the Machine workspace
        /// </summary>
        public const string MachineCoordSys = "G53";

        /// <summary>
        /// Space and LineFeed join words and blocks; LineFeed is a carriage return plus line feed
        /// pair.
        /// </summary>
        public const string Space = " ";
        public const string LineFeed = "\r\n";
        /// <summary>
        /// Fillet, Chamfer and Angle start with a comma, which separates them from the preceding
        /// word when they are concatenated onto it.
        /// </summary>
        public const string Fillet = ",R";
        public const string Chamfer = ",C";
        /// <summary>
        /// TouchProbeRapid and TouchProbeCircle have the same text as Int_Face_SquareRAPIDtraverseZ
        /// and Int_Step_OneSideStart below, so the code word alone does not tell these entries
        /// apart.
        /// </summary>
        public const string CircularSlot = "G1461";
        public const string TouchProbeRapid = "G1101";
        public const string TouchProbeCircle = "G1110";
        /// <summary>
        /// A char constant: joined with a string it yields text, but added to another char it
        /// yields an int.
        /// </summary>
        public const char Increment = 'I';
        public const string Zero = "0";
        public const string G12_1 = "G12.1"; // polar
        public const string G13_1 = "G13.1"; // polar
        public const string G7_1 = "G7.1";
        /// <summary>
        /// Contains a space between # and _PI, unlike MSG and MSG_ALM.
        /// </summary>
        public const string Pi = "# _PI";
        /// <summary>
        /// G94 and G95 select feed per minute and feed per revolution; G96 and G97 switch constant
        /// surface speed on and off.
        /// </summary>
        public const string G94 = "G94";
        public const string G95 = "G95";
        public const string G96 = "G96";
        public const string G97 = "G97";
        public const string G40 = "G40"; // cutter offset cancel
        /// <summary>
        /// G41 and G42 select cutter compensation to the left and to the right of the path and are
        /// cancelled by G40.
        /// </summary>
        public const string G41 = "G41";
        public const string G42 = "G42";
        public const string G52 = "G52";
        public const string G53_1 = "G53.1";
        public const string G53_6 = "G53.6";
        /// <summary>
        /// G68 turns coordinate rotation on and G69 cancels it.
        /// </summary>
        public const string G68 = "G68";
        public const string G69 = "G69";
        public const string G69_1 = "G69.1";
        /// <summary>
        /// M0 stops the program, M30 ends it and M99 returns from a subprogram.
        /// </summary>
        public const string M0 = "M0";
        public const string M30 = "M30";
        public const string M99 = "M99";
        /// <summary>
        /// Both prefixes end in "=" so the value to show can be appended straight after them.
        /// </summary>
        public const string MSG = "#_MSG=";
        public const string MSG_ALM = "#_ALM=";
        public const char Separator = ';';
        public const string IntersectQParam = "Q";
        public const string Angle = ",A";
        public const string GearSynchron = "G81.8";
        public const string GearSynchronOff = "G80.8";
        public const string PolarOn = "G16";
        public const string PolarOff = "G15";
        public const string G17 = "G17"; //XY
        public const string G18 = "G18"; //ZX
        public const string G19 = "G19"; //YZ
        public const string ReferencePoint = "G28";

        /// <summary>
        /// M3 and M4 start the spindle clockwise and counterclockwise, M5 stops it and M6 changes
        /// the tool.
        /// </summary>
        public const string M3 = "M3";
        public const string M4 = "M4";
        public const string M5 = "M5";
        public const string M6 = "M6";
        /// <summary>
        /// Starts an FS0 branch program
        /// </summary>
        public const string GOTO = "GOTO";
        /// <summary>
        /// Attribute of a GOTO or M98 operation
        /// </summary>
        public const string N = "N";
        /// <summary>
        /// Contains a space, so it is written as two words; ParamWriteClose with G11 ends the data
        /// input that G10 opens.
        /// </summary>
        public const string ParamWrite = "G10 L52";
        public const string ParamWriteDiaOrRadius = "G10.9";
        public const string ParamWriteClose = "G11";

        /// <summary>
        /// Backslashes on both sides let it sit between a base folder and a file name without extra
        /// separators; the extension includes its dot.
        /// </summary>
        public const string OpTemplateFolderName = "\\SavedOperationTemplates\\";
        public const string OpTemplateFileExtension = ".dat";

        /// <summary>
        /// BracketThis("#1+2") returns "[#1+2]"; the text is inserted unchanged.
        /// </summary>
        public static string BracketThis(string text)
        {
            return  "[" + text + "]";
        }
        /// <summary>
        /// CommentThis("TOOL") returns "(TOOL)"; the text is inserted unchanged.
        /// </summary>
        public static string CommentThis(string text)
        {
            return "(" + text + ")";
        }

        /// <summary>
        /// Each entry passes a G code word and a macro name to MacroNameConv. These are public
        /// static fields, not readonly, so any code can replace an entry. G200 is the example
        /// entry, and the letters A to Z follow at 200 plus the letter's position in the alphabet,
        /// so M, the 13th letter, gets G213.
        /// </summary>
        public static MacroNameConv Engrave_Char_Example = new MacroNameConv("G200", "Macro_Mill_Engrave_Char_Example");
        public static MacroNameConv Engrave_Char_A = new MacroNameConv("G201", "Macro_Mill_Engrave_Char_A"); //A
        public static MacroNameConv Engrave_Char_B = new MacroNameConv("G202", "Macro_Mill_Engrave_Char_B"); //B
        public static MacroNameConv Engrave_Char_C = new MacroNameConv("G203", "Macro_Mill_Engrave_Char_C"); //C
        public static MacroNameConv Engrave_Char_D = new MacroNameConv("G204", "Macro_Mill_Engrave_Char_D"); //D
        public static MacroNameConv Engrave_Char_E = new MacroNameConv("G205", "Macro_Mill_Engrave_Char_E"); //E
        public static MacroNameConv Engrave_Char_F = new MacroNameConv("G206", "Macro_Mill_Engrave_Char_F"); //F
        public static MacroNameConv Engrave_Char_G = new MacroNameConv("G207", "Macro_Mill_Engrave_Char_G"); //G
        public static MacroNameConv Engrave_Char_H = new MacroNameConv("G208", "Macro_Mill_Engrave_Char_H"); //H
        public static MacroNameConv Engrave_Char_I = new MacroNameConv("G209", "Macro_Mill_Engrave_Char_I"); //I
        public static MacroNameConv Engrave_Char_J = new MacroNameConv("G210", "Macro_Mill_Engrave_Char_J"); //J
        public static MacroNameConv Engrave_Char_K = new MacroNameConv("G211", "Macro_Mill_Engrave_Char_K"); //K
        public static MacroNameConv Engrave_Char_L = new MacroNameConv("G212", "Macro_Mill_Engrave_Char_L"); //L
        public static MacroNameConv Engrave_Char_M = new MacroNameConv("G213", "Macro_Mill_Engrave_Char_M"); //M
        public static MacroNameConv Engrave_Char_N = new MacroNameConv("G214", "Macro_Mill_Engrave_Char_N"); //N
        public static MacroNameConv Engrave_Char_O = new MacroNameConv("G215", "Macro_Mill_Engrave_Char_O"); //O
        public static MacroNameConv Engrave_Char_P = new MacroNameConv("G216", "Macro_Mill_Engrave_Char_P"); //P
        public static MacroNameConv Engrave_Char_Q = new MacroNameConv("G217", "Macro_Mill_Engrave_Char_Q"); //Q
        public static MacroNameConv Engrave_Char_R = new MacroNameConv("G218", "Macro_Mill_Engrave_Char_R"); //R
        public static MacroNameConv Engrave_Char_S = new MacroNameConv("G219", "Macro_Mill_Engrave_Char_S"); //S
        public static MacroNameConv Engrave_Char_T = new MacroNameConv("G220", "Macro_Mill_Engrave_Char_T"); //T
        public static MacroNameConv Engrave_Char_U = new MacroNameConv("G221", "Macro_Mill_Engrave_Char_U"); //U
        public static MacroNameConv Engrave_Char_V = new MacroNameConv("G222", "Macro_Mill_Engrave_Char_V"); //V
        public static MacroNameConv Engrave_Char_W = new MacroNameConv("G223", "Macro_Mill_Engrave_Char_W"); //W
        public static MacroNameConv Engrave_Char_X = new MacroNameConv("G224", "Macro_Mill_Engrave_Char_X"); //X
        public static MacroNameConv Engrave_Char_Y = new MacroNameConv("G225", "Macro_Mill_Engrave_Char_Y"); //Y
        public static MacroNameConv Engrave_Char_Z = new MacroNameConv("G226", "Macro_Mill_Engrave_Char_Z"); //Z
        /// <summary>
        /// Accented and umlaut letters continue the sequence at G227 to G235; each trailing comment
        /// shows the character the entry engraves.
        /// </summary>
        public static MacroNameConv Engrave_Char_AA = new MacroNameConv("G227", "Macro_Mill_Engrave_Char_AA");//Ä
        public static MacroNameConv Engrave_Char_EE = new MacroNameConv("G228", "Macro_Mill_Engrave_Char_EE");//È
        public static MacroNameConv Engrave_Char_II = new MacroNameConv("G229", "Macro_Mill_Engrave_Char_II");//Ì
        public static MacroNameConv Engrave_Char_OO = new MacroNameConv("G230", "Macro_Mill_Engrave_Char_OO");//Ò
        public static MacroNameConv Engrave_Char_OE = new MacroNameConv("G231", "Macro_Mill_Engrave_Char_OE");//Ö
        public static MacroNameConv Engrave_Char_OOE = new MacroNameConv("G232", "Macro_Mill_Engrave_Char_OOE");//Ó
        public static MacroNameConv Engrave_Char_UU = new MacroNameConv("G233", "Macro_Mill_Engrave_Char_UU");//Ù
        public static MacroNameConv Engrave_Char_UE = new MacroNameConv("G234", "Macro_Mill_Engrave_Char_UE");//Ü
        public static MacroNameConv Engrave_Char_UUE = new MacroNameConv("G235", "Macro_Mill_Engrave_Char_UUE");//Ú
        /// <summary>
        /// Digit d from 1 to 9 maps to G235 plus d, so 7 gives G242, while 0 comes later at G249.
        /// </summary>
        public static MacroNameConv Engrave_Char_1 = new MacroNameConv("G236", "Macro_Mill_Engrave_Char_1"); //1
        public static MacroNameConv Engrave_Char_2 = new MacroNameConv("G237", "Macro_Mill_Engrave_Char_2"); //2
        public static MacroNameConv Engrave_Char_3 = new MacroNameConv("G238", "Macro_Mill_Engrave_Char_3"); //3
        public static MacroNameConv Engrave_Char_4 = new MacroNameConv("G239", "Macro_Mill_Engrave_Char_4"); //4
        public static MacroNameConv Engrave_Char_5 = new MacroNameConv("G240", "Macro_Mill_Engrave_Char_5"); //5
        public static MacroNameConv Engrave_Char_6 = new MacroNameConv("G241", "Macro_Mill_Engrave_Char_6"); //6
        public static MacroNameConv Engrave_Char_7 = new MacroNameConv("G242", "Macro_Mill_Engrave_Char_7"); //7
        public static MacroNameConv Engrave_Char_8 = new MacroNameConv("G243", "Macro_Mill_Engrave_Char_8"); //8
        public static MacroNameConv Engrave_Char_9 = new MacroNameConv("G244", "Macro_Mill_Engrave_Char_9"); //9
        /// <summary>
        /// Hyphen, slash, comma and space fill G245 to G248; after 0 the sequence goes on to G252.
        /// </summary>
        public static MacroNameConv Engrave_Char_Hyphen = new MacroNameConv("G245", "Macro_Mill_Engrave_Char_Hyphen"); //-
        public static MacroNameConv Engrave_Char_Slash = new MacroNameConv("G246", "Macro_Mill_Engrave_Char_Slash"); //Slash
        public static MacroNameConv Engrave_Char_Comma = new MacroNameConv("G247", "Macro_Mill_Engrave_Char_Comma"); //,
        public static MacroNameConv Engrave_Char_Space = new MacroNameConv("G248", "Macro_Mill_Engrave_Char_Space"); //Space
        public static MacroNameConv Engrave_Char_0 = new MacroNameConv("G249", "Macro_Mill_Engrave_Char_0"); //0
        public static MacroNameConv Engrave_Char_Colon = new MacroNameConv("G250", "Macro_Mill_Engrave_Char_Colon");//:
        public static MacroNameConv Engrave_Char_Dot = new MacroNameConv("G251", "Macro_Mill_Engrave_Char_Dot");//.
        public static MacroNameConv Engrave_Char_Ampersand = new MacroNameConv("G252", "Macro_Mill_Engrave_Char_Ampersand");//&
        /// <summary>
        /// Internal milling steps use the consecutive range G1100 to G1122, shared by the face,
        /// step and pocket helpers.
        /// </summary>
        public static MacroNameConv Int_Face_SquareStartPoint = new MacroNameConv("G1100", "Macro_Mill_Int_Face_SquareStartPoint");
        public static MacroNameConv Int_Face_SquareRAPIDtraverseZ = new MacroNameConv("G1101", "Macro_Mill_Int_Face_SquareRAPIDtraverseZ");
        public static MacroNameConv Int_Face_CircleSTARTPoint = new MacroNameConv("G1102", "Macro_Mill_Int_Face_CircleSTARTPoint");
        public static MacroNameConv Int_Step_XYStart = new MacroNameConv("G1103", "Macro_Mill_Int_Step_XYStart");
        public static MacroNameConv Int_Step_StartFinish = new MacroNameConv("G1104", "Macro_Mill_Int_Step_StartFinish");
        public static MacroNameConv Int_Step_Step5 = new MacroNameConv("G1105", "Macro_Mill_Int_Step_Step5");
        public static MacroNameConv Int_Step_Step4 = new MacroNameConv("G1106", "Macro_Mill_Int_Step_Step4");
        public static MacroNameConv Int_Step_Step5Finish = new MacroNameConv("G1107", "Macro_Mill_Int_Step_Step5Finish");
        public static MacroNameConv Int_Step_Step6 = new MacroNameConv("G1108", "Macro_Mill_Int_Step_Step6");
        public static MacroNameConv Int_Step_G02Overload = new MacroNameConv("G1109", "Macro_Mill_Int_Step_G02Overload");
        public static MacroNameConv Int_Step_OneSideStart = new MacroNameConv("G1110", "Macro_Mill_Int_Step_OneSideStart");

        /// <summary>
        /// The pocket and helical internal steps continue the same range from G1111 to G1122
        /// without gaps.
        /// </summary>
        public static MacroNameConv Int_Pocket_Center = new MacroNameConv("G1111", "Macro_Mill_Int_Pocket_Center");
        public static MacroNameConv Int_Pocket_Rough = new MacroNameConv("G1112", "Macro_Mill_Int_Pocket_Rough");
        public static MacroNameConv Int_Pocket_Finish = new MacroNameConv("G1113", "Macro_Mill_Int_Pocket_Finish");
        public static MacroNameConv Int_Pocket_RapidTraverseZ = new MacroNameConv("G1114", "Macro_Mill_Int_Pocket_RapidTraverseZ");
        public static MacroNameConv Int_Pocket_Helical_Roughing = new MacroNameConv("G1115", "Macro_Mill_Int_Pocket_Helical_Roughing");
        public static MacroNameConv Int_Pocket_Helical_Bottomfinish = new MacroNameConv("G1116", "Macro_Mill_Int_Pocket_Helical_Bottomfinish");
        public static MacroNameConv Int_Pocket_Helical_Sidefinish = new MacroNameConv("G1117", "Macro_Mill_Int_Pocket_Helical_Sidefinish");
        public static MacroNameConv Int_Pocket_Helical_RoughFullDepth = new MacroNameConv("G1118", "Macro_Mill_Int_Pocket_Helical_RoughFullDepth");
        public static MacroNameConv Int_Step_Helical_StepRough = new MacroNameConv("G1119", "Macro_Mill_Int_Step_Helical_StepRough");
        public static MacroNameConv Int_Step_Helical_BottomFinish = new MacroNameConv("G1120", "Macro_Mill_Int_Step_Helical_BottomFinish");
        public static MacroNameConv Int_Step_Helical_SideFinish = new MacroNameConv("G1121", "Macro_Mill_Int_Step_Helical_SideFinish");
        public static MacroNameConv Int_Step_Helical_RoughFullDepth = new MacroNameConv("G1122", "Macro_Mill_Int_Step_Helical_RoughFullDepth");
        /// <summary>
        /// The tens digit groups the milling cycles: 141x face, 142x step, 1430 to 1440 pocket, and
        /// G1441 drill milling; G1434 is not used in this table.
        /// </summary>
        public static MacroNameConv Face_Square = new MacroNameConv("G1410", "Macro_Mill_Face_Square");
        public static MacroNameConv Face_Circle = new MacroNameConv("G1411", "Macro_Mill_Face_Circle");
        public static MacroNameConv Step_Square = new MacroNameConv("G1420", "Macro_Mill_Step_Square");
        public static MacroNameConv Step_Circle = new MacroNameConv("G1421", "Macro_Mill_Step_Circle");
        public static MacroNameConv Step_Track = new MacroNameConv("G1422", "Macro_Mill_Step_Track");
        public static MacroNameConv Step_One = new MacroNameConv("G1423", "Macro_Mill_Step_One");
        public static MacroNameConv Step_Rough = new MacroNameConv("G1424", "Macro_Mill_Step_Rough");
        public static MacroNameConv Step_BottomFinish = new MacroNameConv("G1425", "Macro_Mill_Step_BottomFinish");
        public static MacroNameConv Step_SideFinish = new MacroNameConv("G1426", "Macro_Mill_Step_SideFinish");
        public static MacroNameConv Step_Chamfer = new MacroNameConv("G1427", "Macro_Mill_Step_Chamfer");
        public static MacroNameConv Step_Helical = new MacroNameConv("G1428", "Macro_Mill_Step_Helical");
        public static MacroNameConv Pocket_Square = new MacroNameConv("G1430", "Macro_Mill_Pocket_Square");
        public static MacroNameConv Pocket_Circle = new MacroNameConv("G1431", "Macro_Mill_Pocket_Circle");
        public static MacroNameConv Pocket_Track = new MacroNameConv("G1432", "Macro_Mill_Pocket_Track");
        public static MacroNameConv Pocket_Groove = new MacroNameConv("G1433", "Macro_Mill_Pocket_Groove");
        public static MacroNameConv Pocket_Rough = new MacroNameConv("G1435", "Macro_Mill_Pocket_Rough");
        public static MacroNameConv Pocket_Bottom = new MacroNameConv("G1436", "Macro_Mill_Pocket_Bottom");
        public static MacroNameConv Pocket_SideFinish = new MacroNameConv("G1437", "Macro_Mill_Pocket_SideFinish");
        public static MacroNameConv Pocket_Chamfer = new MacroNameConv("G1438", "Macro_Mill_Pocket_Chamfer");
        public static MacroNameConv Pocket_Helical = new MacroNameConv("G1439", "Macro_Mill_Pocket_Helical");
        public static MacroNameConv Pocket_Arc = new MacroNameConv("G1440", "Macro_Mill_Pocket_Arc");
        public static MacroNameConv Drill_Milling = new MacroNameConv("G1441", "Macro_Mill_Drill_Milling");
        /// <summary>
        /// Engraving cycles use G1450 to G1453, and CircularSlot above uses G1461.
        /// </summary>
        public static MacroNameConv Engrave_Params = new MacroNameConv("G1450", "Macro_Mill_Engrave_Params");
        public static MacroNameConv Engrave_Character = new MacroNameConv("G1451", "Macro_Mill_Engrave_Character");
        public static MacroNameConv Engrave_Number = new MacroNameConv("G1452", "Macro_Mill_Engrave_Number");
        public static MacroNameConv Engrave_CharacterArc = new MacroNameConv("G1453", "Macro_Mill_Engrave_CharacterArc");
        /// <summary>
        /// Drilling cycles G1473, G1481 and G1483 are not consecutive.
        /// </summary>
        public static MacroNameConv Drill_HighSpeedPeckOpt = new MacroNameConv("G1473", "Macro_Mill_Drill_HighSpeedPeckOpt");
        public static MacroNameConv Drill_Opt = new MacroNameConv("G1481", "Macro_Mill_Drill_Opt");
        public static MacroNameConv Drill_PeckOpt = new MacroNameConv("G1483", "Macro_Mill_Drill_PeckOpt");

		/// <summary>
		/// Turning macros are registered with an empty code word, so only their macro name tells
		/// them apart.
		/// </summary>
		public static MacroNameConv TurnGrooveContRough = new MacroNameConv("", "Macro_Turn_Groove_GrooveRough");
		public static MacroNameConv TurnGrooveContFinish = new MacroNameConv("", "Macro_Turn_Groove_GrooveFinish");
		public static MacroNameConv TurnGrooveContChamfer = new MacroNameConv("", "Macro_Turn_Groove_GrooveChamfer");

		/// <summary>
		/// The workpiece transfer macros likewise have an empty code word.
		/// </summary>
		public static MacroNameConv TurnWorkpieceGrab = new MacroNameConv("", "Macro_Turn_WorkpieceTransfer_WorkpieceGrab");
		public static MacroNameConv TurnWorkpiecePullOut = new MacroNameConv("", "Macro_Turn_WorkpieceTransfer_WorkpiecePullOut");
		public static MacroNameConv TurnWorkpieceToCounterSpindle = new MacroNameConv("", "Macro_Turn_WorkpieceTransfer_WorkpieceToCounterSpindle");
		public static MacroNameConv TurnPartingToCounterSpindle = new MacroNameConv("", "Macro_Turn_WorkpieceTransfer_PartingToCounterSpindle");

	}
}
