/*
 * Defines an error record and two parameter groups for pallet management and robot control. tError
 * stores a parameter number, a line and character position, a message and the offending line text;
 * it exposes them read-only and formats message plus quoted line in ToString. Pallet and
 * RobotControl derive from GroupElements, and each constructor registers parameters with Add in a
 * fixed order. Later calls (AddResVal, SetResTable, SetVal) address a parameter by the position of
 * its Add call, so this[7] is the eighth parameter added. Reordering, inserting or removing an Add
 * shifts every index used after it, including those in defValue.
 */
using System;
using AlnoTo;
using AlnoTo.Direct.Parameters;
using MiriRel;
using CalraDor;

using TelmeDor;

namespace CalvoLio
{
    /// <summary>
    /// Klasa sztucznego parametru błędu
    /// </summary>
    public class tError
    {
        private int num;        // numer parametru
        private int lineNum;    // nr linii
        private int charNum;    // nr znaku
        private string parNum;
        private string errMsg;  // komunikat błędu
        private string errLine; // linia

        //// konstruktor
        public tError(int _num, int _lineNum, int _chNum, string _errMsg, string _errLine, string _parNum)
        {
            // The argument order differs from the field order: the message comes before the line
            // text, and the parameter string comes last. Both are strings, so a caller who swaps
            // them gets no compiler error, only a wrong ToString result.
            num = _num;
            lineNum = _lineNum;
            charNum = _chNum;
            errMsg = _errMsg;
            errLine = _errLine;
            parNum = _parNum;
        }

        /// <summary>
        /// All properties are read-only and return values fixed by the constructor, so a tError
        /// never changes after it is built.
        /// </summary>
        public int Num
        {
            get { return num; }
        }

        public int LnNum
        {
            get { return lineNum; }
        }

        public string ErrMsg
        {
            get { return errMsg; }
        }

        public string ErrLine
        {
            get { return errLine; }
        }

        public int ChNum
        {
            get { return charNum; }
        }

        /// <summary>
        /// Joins the message and the line in quotes; for example, message Bad value and line X=1
        /// give Bad value "X=1". A null field becomes empty text in C# string concatenation.
        /// </summary>
        public override string ToString()
        {
            return errMsg + " \"" + errLine + "\"";
        }
    }

    class Pallet : GroupElements
    {	
        /// <summary>
        /// Adds three parameters, at indexes 0, 1 and 2, which the defValue override below relies
        /// on.
        /// </summary>
        public Pallet(uint _hlpId)  : base("Pallet Management", 1)
        {
            // Index 0, id 3300, is a byte-typed selectable parameter. Its allowed range of 0 to 31
            // is wider than the five labelled values 0 to 4 added right after it.
            Add("Pallet Contr.", 3300u, Params.parFamily.pfAllFam, Params.parType.ptResinb1, _hlpId,
                0, 31, 1, Params.parEffect.peVELRETOR, Params.parDim.pdNone, TypeCode.Byte);

            // Labels attach by numeric value to the parameter at index 0, so they must follow the
            // Add that creates it.
            this[0].AddResVal(0, "PAL");
            this[0].AddResVal(1, "MNT");
            this[0].AddResVal(2, "IDT");
            this[0].AddResVal(3, "PRI");
            this[0].AddResVal(4, "MN2");

            // Index 1, id 3301, is declared as ptDouble but stored as TypeCode.UInt32, with a
            // range of 0 to 128.
            Add("Pallet Pool Length", 3301u, Params.parFamily.pfAllFam, Params.parType.ptDouble, _hlpId,
                0, 128, 1, Params.parEffect.peNone, Params.parDim.pdNone, TypeCode.UInt32);

            // This parameter passes _hlpId + 3 while the two before it pass _hlpId, so its help id
            // differs from theirs. Its range is 0 to 4.
            Add("No. of Custom Columns", 3302u, Params.parFamily.pfAllFam, Params.parType.ptDouble, _hlpId+3,
                0, 4, 1, Params.parEffect.peNone, Params.parDim.pdNone, TypeCode.UInt32);
        }

        /// <summary>
        /// The first SetVal argument is the channel. Only channel 0 of each of the three parameters
        /// is set here, and no other channel is touched.
        /// </summary>
        protected override void defValue()
        {
            this[0].SetVal(0, "0");
            this[1].SetVal(0, "0");
            this[2].SetVal(0, "0");
        }
    }

    class RobotControl : GroupElements
    {	public RobotControl(uint _hlpId) : base("Robot Control", 46)
        {
            // The common upper limit for the four feed parameters at indexes 35 to 38.
            double max = 1e7;

            // Index 0: five labelled robot kinds whose values 0 to 4 exactly cover the allowed
            // range.
            Add("Robot Type", 3500u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId,
                0, 4, 0, Params.parEffect.peNone, Params.parDim.pdNone, TypeCode.UInt32);
            this[0].AddResVal(0, "None");
            this[0].AddResVal(1, "Serial Vertical");
            this[0].AddResVal(2, "Serial Cobot");
            this[0].AddResVal(3, "Serial Scara");
            this[0].AddResVal(4, "Serial Vert1Lin");

            // Indexes 1 to 6 hold axis numbers, each limited to 0 to Config.NumberOfAxes. Each is
            // followed by a SetResTable call on its own index, so the index passed there must
            // match the Add just above it.
            Add("No. of the 1st Robot Ax.", 3501u, Params.parFamily.pfCompForLim, Params.parType.ptInt ,_hlpId + 1,
                0, Config.NumberOfAxes, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.UInt32);
            SetResTable(1, Params.parFamily.pfInDCode);

            Add("No. of the 2nd Robot Ax.", 3502u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 2,
                0, Config.NumberOfAxes, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.UInt32);
            SetResTable(2, Params.parFamily.pfInDCode);

            Add("No. of the 3rd Robot Ax.", 3503u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 3,
                0, Config.NumberOfAxes, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.UInt32);
            SetResTable(3, Params.parFamily.pfInDCode);

            Add("No. of the 4th Robot Ax.", 3504u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 4,
                0, Config.NumberOfAxes, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.UInt32);
            SetResTable(4, Params.parFamily.pfInDCode);

            Add("No. of the 5th Robot Ax.", 3505u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 5,
                0, Config.NumberOfAxes, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.UInt32);
            SetResTable(5, Params.parFamily.pfInDCode);

            Add("No. of the 6th Robot Ax.", 3506u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 6,
                0, Config.NumberOfAxes, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.UInt32);
            SetResTable(6, Params.parFamily.pfInDCode);

            // Index 7 allows 0 to 7 but labels only the values 0 to 2.
            Add("Robot Contr.", 3507u, Params.parFamily.pfCompForLim, Params.parType.ptResinb1, _hlpId + 7,
                0, 7, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.Byte);
            this[7].AddResVal(0, "RDR");
            this[7].AddResVal(1, "SNG");
            this[7].AddResVal(2, "G43");

            // Indexes 8 to 25 hold offsets in X, Y, Z triples, one triple per consecutive axis
            // pair, with the flange triple last. They are unbounded coordinates. For example, the
            // Y offset between the 3rd and 2nd axes is index 12, id 3512, help id _hlpId + 12.
            Add("Offset between 2nd and 1st Robot Ax. X", 3508u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 8,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 2nd and 1st Robot Ax. Y", 3509u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 9,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 2nd and 1st Robot Ax. Z", 3510u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 10,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Offset between 3rd and 2nd Robot Ax. X", 3511u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 11,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 3rd and 2nd Robot Ax. Y", 3512u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 12,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 3rd and 2nd Robot Ax. Z", 3513u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 13,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Offset between 4th and 3rd Robot Ax. X", 3514u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 14,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 4th and 3rd Robot Ax. Y", 3515u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 15,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 4th and 3rd Robot Ax. Z", 3516u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 16,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Offset between 5th and 4th Robot Ax. X", 3517u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 17,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 5th and 4th Robot Ax. Y", 3518u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 18,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 5th and 4th Robot Ax. Z", 3519u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 19,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Offset between 6th and 5th Robot Ax. X", 3520u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 20,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 6th and 5th Robot Ax. Y", 3521u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 21,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between 6th and 5th Robot Ax. Z", 3522u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 22,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            // The final offset triple, indexes 23 to 25, relates the flange to the last axis. It
            // does not depend on how many axes are in use.
            Add("Offset between Flange and Last Robot Ax. X", 3523u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 23,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between Flange and Last Robot Ax. Y", 3524u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 24,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);
            Add("Offset between Flange and Last Robot Ax. Z", 3525u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 25,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            // Indexes 26 to 31 hold one rotation value per axis, each limited to -180 to 180.
            Add("NullShift of Robot Axis 1", 3526u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 26,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("NullShift of Robot Axis 2", 3527u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 27,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("NullShift of Robot Axis 3", 3528u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 28,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("NullShift of Robot Axis 4", 3529u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 29,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("NullShift of Robot Axis 5", 3530u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 30,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("NullShift of Robot Axis 6", 3531u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 31,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            // Index 32 has three labelled directions, with values 0 to 2. defValue sets it to 2 on
            // every channel, which is the Direction Z label.
            Add("Robot Tool Direction", 3532u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 32,
                0, 2, 0, Params.parEffect.peNone, Params.parDim.pdNone, TypeCode.UInt32);
            this[32].AddResVal(0, "Direction X");
            this[32].AddResVal(1, "Direction Y");
            this[32].AddResVal(2, "Direction Z");

            // Index 33 is a byte-typed selectable parameter with range 0 to 63 and six labels, RD1
            // to RD6, at values 0 to 5.
            Add("Robot Axis Rotation Dir.", 3533u, Params.parFamily.pfCompForLim, Params.parType.ptResinb1, _hlpId + 33,
                0, 63, 0, Params.parEffect.peGCODE, Params.parDim.pdNone, TypeCode.Byte);
            this[33].AddResVal(0, "RD1");
            this[33].AddResVal(1, "RD2");
            this[33].AddResVal(2, "RD3");
            this[33].AddResVal(3, "RD4");
            this[33].AddResVal(4, "RD5");
            this[33].AddResVal(5, "RD6");

            // Index 34 labels all six values 0 to 5 in its range, three roll-pitch-yaw orders and
            // three Euler orders.
            Add("Description of Orientation", 3534u, Params.parFamily.pfCompForLim, Params.parType.ptInt, _hlpId + 34,
                0, 5, 0, Params.parEffect.peNone, Params.parDim.pdNone, TypeCode.UInt32);
            this[34].AddResVal(0, "Roll-Pitch-Yaw (XYZ)");
            this[34].AddResVal(1, "rpy_YZX");
            this[34].AddResVal(2, "rpy_ZXY");
            this[34].AddResVal(3, "Euler Angles (ZXZ)");
            this[34].AddResVal(4, "euler_YZY");
            this[34].AddResVal(5, "euler_XYX");

            // Indexes 35 to 38 are speed limits from 0 to max. Only index 36 uses the rotational
            // speed dimension.
            Add("Max Feed Linear", 3535u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 35,
                0, max, 0, Params.parEffect.peDNC, Params.parDim.pdSpeed, TypeCode.Double);

            Add("Max Feed Orientation", 3536u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 36,
                0, max, 0, Params.parEffect.peDNC, Params.parDim.pdSpeed_of_Rotation, TypeCode.Double);

            Add("Jog Max Feed Robot", 3537u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 37,
                0, max, 0, Params.parEffect.peDNC, Params.parDim.pdSpeed, TypeCode.Double);

            Add("Manual Rapid Robot", 3538u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 38,
                0, max, 0, Params.parEffect.peDNC, Params.parDim.pdSpeed, TypeCode.Double);

            // Index 39 is a percentage from 0 to 100. defValue gives it 0.1 on every channel.
            Add("Jog Orientation Feed Scale", 3539u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 39,
                (double)0, (double)100, 0, Params.parEffect.peDNC, Params.parDim.pdPercent, TypeCode.Double);

            // Indexes 40 to 45 hold three coordinates and three rotations of -180 to 180. All six
            // pass _hlpId + 40, so they share one help id while their ids continue from 3540 to
            // 3545.
            Add("Fix Tool Base X", 3540u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 40,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Fix Tool Base Y", 3541u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 40,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Fix Tool Base Z", 3542u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 40,
                double.MinValue, double.MaxValue, 0, Params.parEffect.peGCODE, Params.parDim.pdCoordinate, TypeCode.Double);

            Add("Fix Tool Base A", 3543u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 40,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("Fix Tool Base B", 3544u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 40,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);

            Add("Fix Tool Base C", 3545u, Params.parFamily.pfCompForLim, Params.parType.ptDouble, _hlpId + 40,
                -180, 180, 0, Params.parEffect.peGCODE, Params.parDim.pdRotation, TypeCode.Double);
        }

        /// <summary>
        /// For each channel, every parameter is first reset to 0, and then six of them get specific
        /// values. With zero channels nothing is set at all.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                // This reset must come before the specific assignments below; placed after them,
                // it would overwrite them all with 0.
                for (int j = 0; j < Count; j++)
                    this[j].SetVal(i, "0");
                // These six indexes must track the Add order above. For example, for channel 1
                // index 35 ends at 1000 and index 34 stays at 0, which is the Roll-Pitch-Yaw (XYZ)
                // label.
                this[32].SetVal(i, "2"); //Robot_Tool_Direction_load
                this[35].SetVal(i, "1000"); //Max_Feed_Linear_load
                this[36].SetVal(i, "100"); //Max_Feed_Orientation_load
                this[37].SetVal(i, "1000"); //Jog_Max_Feed_Robot_load
                this[38].SetVal(i, "1000"); //Manual_Rapid_Robot_load
                this[39].SetVal(i, "0.1"); //Jog_Orientation_Feed_Scale_load
            }
        }
    }
}
