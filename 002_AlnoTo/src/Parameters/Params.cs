/*
 * Builds an in-memory picture of the machine's spindles, channels and axes from machine parameters
 * read through Direct.Parameters.Params, and keeps it in static arrays that other code reads. Init
 * is the main entry point. It allocates the arrays through InitVariablesOnly when they are
 * missing, then fills spindles, then channels, then axes. Axes come last because their increments
 * and robot axis names depend on channel data read before them. Used mill, lathe and robot
 * channels are collected into index arrays, which the counters, the HasCh properties and
 * GetNextChannel work from. Init then refreshes ToolManagement and raises EventParModified.
 */
using AlnoTo.Direct.Parameters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace AlnoTo.Parameters {
    /// <summary>
    /// All members are static, so every caller shares the arrays that Init fills. Each call to Init
    /// replaces their entries one by one.
    /// </summary>
    public static class Params {

        /// <summary>
        /// Init passes -1 for both indices when it raises the event.
        /// </summary>
        public delegate void EventParModifiedDelegate(int listindex, int valueindex);
        private static EventParModifiedDelegate _eParModified;
        /// <summary>
        /// The custom accessors add and remove handlers on the private multicast delegate, which
        /// EventParModifiedFire invokes.
        /// </summary>
        public static event EventParModifiedDelegate EventParModified {
            add {
                _eParModified += value;
            }
            remove {
                _eParModified -= value;
            }
        }
        /// <summary>
        /// Fires the parameters modified event.
        /// </summary>
        /// <param name="listindex">Parameter param paramlistindex.</param>
        /// <param name="valueindex">Parameter param update index.</param>
        public static void EventParModifiedFire(int listindex, int valueindex) {

            // With no handler attached the delegate is null, so the call is skipped.
            if (_eParModified != null) {
                _eParModified(listindex, valueindex);
            }
        }

        /// <summary>
        /// Init casts the stored channel-form parameter plus one into this enum, so a stored 0
        /// becomes Lathe, 1 becomes Mill and 2 becomes Robot. None remains only when that read
        /// fails.
        /// </summary>
        public enum FormTypeEnum {
            None = 0,
            Lathe = 1,
            Mill = 2,
            Robot = 3,
            generic = 4, MillTurn = 5, // CalvoLio (006): a used channel of no set type; the default of a new channel
            Makro = 6, RLS = 7, // PelnoZo (021): the macro channel; CalvoLio (006): the laser machine
            Mill2 = 8, RotaryPlane = 9 // SELRADOR (025): a second milling form, the rotary-plane form
        }

        /// <summary>
        /// Init casts the kinematic chain parameter of a used channel directly into this enum. If
        /// the read fails, the value stays None.
        /// </summary>
        public enum Mach5DType
        {
            None = 0,
            HeadHead = 1,
            TableTable = 2,
            HeadTable = 3,
        }

        /// <summary>
        /// Init reads this only for channels of the Robot form. SerialScara gets different axis
        /// naming in the axis pass than the other serial kinds.
        /// </summary>
        public enum RobotType
        {
            None = 0,
            SerialVertical = 1,
            SerialCobot = 2,
            SerialScara = 3,
            SerialVert1Lin = 4,
        }

        /// <summary>
        /// Allocates each static array only while it is still null, sizing it from the
        /// Direct.Config counts. On later calls existing arrays are kept whatever their length, so
        /// the first allocation fixes the sizes. Init calls this first, and it can also be called
        /// alone to get arrays without reading any parameter.
        /// </summary>
        public static void InitVariablesOnly() {
            if (Axis == null)
                Axis = new Ax[Direct.Config.NumberOfAxes];
            if (Channel == null)
                Channel = new Ch[Direct.Config.NumberOfChannels];
            if (Spindle == null)
                Spindle = new Ax[Direct.Config.NumberOfSpindles];
            if (ArrayChannelsUsed == null)
                ArrayChannelsUsed = new bool[Direct.Config.NumberOfChannels];
            if (ChIncrement == null)
                ChIncrement = new int[Direct.Config.NumberOfChannels];

            if (ArrayAxisUsed == null)
                ArrayAxisUsed = new bool[Direct.Config.NumberOfAxes];
            if (AxIncrement == null)
                AxIncrement = new int[Direct.Config.NumberOfAxes];

            if (ArraySpindlesUsed == null)
                ArraySpindlesUsed = new bool[Direct.Config.NumberOfSpindles];
        }

        /// <summary>
        /// One record type serves both axes and spindles. Ch is a 1-based channel number, with 0
        /// meaning unassigned, and spindles always keep 0. For axes, Increment holds the computed
        /// display increment, while for spindles it holds the spindle setting-time parameter.
        /// EncoderIndex and DriveIndex stay 0 unless the matching type parameter passes its check
        /// in Init.
        /// </summary>
        public class Ax {
            public string DispName1;
            public string DispName2;
            public string Name;
            public string Name2;
            public int Ch;
            public bool Rot;
            public int EncoderIndex;
            public int DriveIndex;
            public int Increment;
            public double Inpos;
        }

        /// <summary>
        /// AxBaseX/Y/Z and AxRot1 to AxRot3 are 0-based axis indices, with -1 meaning unset. After
        /// Init, Increment ranges from 2 to 6. Group holds the raw channel filter value, and Used
        /// is true only when that value is above zero.
        /// </summary>
        public class Ch {
            public string Name;
            public bool Inch;
            public FormTypeEnum Type;
            public RobotType RobotType;
            public Mach5DType MechanicalType;
            public bool Used;
            public int AxBaseX;
            public int AxBaseY;
            public int AxBaseZ;
            public int AxRot1;
            public int AxRot2;
            public int AxRot3;
            public int Increment;
            public int Group;
        }

        /// <summary>
        /// Counts channels whose filter value is above zero. Each Init call resets it to zero and
        /// counts again.
        /// </summary>
        public static int NumbOfUsedChannels { set; get; } = 0;
        /// <summary>
        /// The mill and lathe lists start null and the robot list starts empty. Init replaces all
        /// three with the ascending 0-based indices of used channels of each form.
        /// </summary>
        public static int[] ChIdxMill { get; private set; } = null;
        public static int[] ChIdxLathe { get; private set; } = null;
        public static int[] ChIdxRobot { get; private set; } = new int[0];

        /// <summary>
        /// These counters return 0 while their list is still null.
        /// </summary>
        public static int NumbOfRobotChannels {
            get {
                if (ChIdxRobot == null)
                    return 0;
                return ChIdxRobot.Length;
            }
        }

        public static int NumbOfMillChannels {
            get {
                if (ChIdxMill == null)
                    return 0;
                return ChIdxMill.Length;
            }
        }

        public static int NumbOfLatheChannels {
            get {
                if (ChIdxLathe == null)
                    return 0;
                return ChIdxLathe.Length;
            }
        }

        /// <summary>
        /// Before Init has set ChIdxMill it is null, and this reports true. After Init it is true
        /// only when at least one used Mill channel exists. HasChLathe follows the same pattern for
        /// lathes.
        /// </summary>
        public static bool HasChMill {
            get {
                return (ChIdxMill != null && ChIdxMill.Length > 0) || (ChIdxMill == null);
            }
        }

        public static bool HasChLathe {
            get {
                return (ChIdxLathe != null && ChIdxLathe.Length > 0) || (ChIdxLathe == null);
            }
        }

        /// <summary>
        /// Unlike the mill and lathe checks, this is false before Init, because the robot list
        /// starts as an empty array.
        /// </summary>
        public static bool HasChRobot {
            get {
                return (ChIdxRobot != null && ChIdxRobot.Length > 0);
            }
        }

        /// <summary>
        /// Every call reads all parameters again. Each Get call's return value is treated as
        /// failure when negative, and the field then keeps its default. Any exception, such as
        /// Convert.ToChar or Convert.ToUInt32 receiving a value out of its range, ends the rest of
        /// the setup silently. The event below is raised in either case.
        /// </summary>
        public static void Init() {
            try {
                Int64 valueLong = 0;
                TypeCode typeCode = TypeCode.Empty;
                string valueString = string.Empty;
                string str = string.Empty;
                int channelType = 0;
                // Holds each channel's raw increment setting, which is 2 when unread or out of
                // range. The axis pass uses it to derive the increment of every axis assigned to
                // that channel.
                int[] incrementProdSet = new int[Direct.Config.NumberOfChannels];
                double valueDouble = 0;

                InitVariablesOnly();
                // The lists are emptied before any reading. If an exception stops Init, they stay
                // empty rather than keeping the previous call's indices.
                ChIdxMill = new int[0];
                ChIdxLathe = new int[0];
                ChIdxRobot = new int[0];
                List<int> lIdxMil = new List<int>();
                List<int> lIdxLat = new List<int>();
                List<int> lIdxRob = new List<int>();

                NumbOfUsedChannels = 0;
                Axis.Initialize();
                Channel.Initialize();
                Spindle.Initialize();
                ArrayChannelsUsed.Initialize();
                ChIncrement.Initialize();
                ArrayAxisUsed.Initialize();
                Array.Clear(AxIncrement, 0, AxIncrement.Length);
                ArraySpindlesUsed.Initialize();

                /*
                 * SPINDLES
                */
                int chan;
                int driv;
                int idxi;
                int type;

                // Spindle pass. The first name starts with "S" and appends up to two characters
                // built from character-code parameters. The second code is read only when the
                // first is positive, so a zero or failed first read leaves just "S".
                for (uint idx = 0; idx < Spindle.Length; idx++) {
                    Spindle[idx] = new Ax();
                    Spindle[idx].Name = "S";
                    Spindle[idx].Ch = 0;
                    Spindle[idx].Rot = true;

                    str = string.Empty;
                    chan = 0;
                    driv = 0;
                    idxi = 0;
                    type = 0;

                    str += "S";
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleName, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        if (valueLong > 0) {
                            str += Convert.ToChar(valueLong).ToString();
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleName2, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0) {
                                if (valueLong > 0) {
                                    str += Convert.ToChar(valueLong).ToString();
                                }
                            }
                        }
                    }
                    Spindle[idx].Name = str;
                    Spindle[idx].DispName1 = str;

                    str = string.Empty;
                    // The second name is built the same way from up to three letter codes, each
                    // read only if the previous one was positive. It may stay an empty string.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleNameLetter0, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        if (valueLong > 0) {
                            str += Convert.ToChar(valueLong).ToString();
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleNameLetter1, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0) {
                                if (valueLong > 0) {
                                    str += Convert.ToChar(valueLong).ToString();
                                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleNameLetter2, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                                    if (idxi >= 0) {
                                        if (valueLong > 0) {
                                            str += Convert.ToChar(valueLong).ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Spindle[idx].Name2 = str;
                    Spindle[idx].DispName2 = str;

                    str = string.Empty;
                    // type is overwritten only by a positive, successful read. If the drive-type
                    // read below is zero or fails, the encoder type carries over and also decides
                    // the drive index.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleType, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (valueLong > 0 && idxi >= 0) {
                        type = Convert.ToInt32(valueLong);
                    }
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleEncoderIndex, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    // The encoder index is taken only when type is exactly 8, otherwise it stays
                    // 0.
                    if (idxi >= 0 && type == 8) {
                        chan = Convert.ToInt32(valueLong);
                    }
                    Spindle[idx].EncoderIndex = chan;

                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleDriveType, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (valueLong > 0 && idxi >= 0) {
                        type = Convert.ToInt32(valueLong);
                    }
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacSpindleDriveIndex, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    // Unlike the encoder check above, the drive index accepts any type of 8 or
                    // more.
                    if (idxi >= 0 && type >= 8) {
                        driv = Convert.ToInt32(valueLong);
                    }
                    Spindle[idx].DriveIndex = driv;

                    Spindle[idx].Ch = 0;
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacChannelInterpolationRatio, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    // Bit 0 of this per-spindle value marks the spindle as used in
                    // ArraySpindlesUsed.
                    if (idxi >= 0 && (valueLong & 0x1) != 0) {
                        ArraySpindlesUsed[idx] = true;
                    } else {
                        ArraySpindlesUsed[idx] = false;
                    }

                    Spindle[idx].Increment = 0;
                    // A failed read or a negative value leaves the spindle's Increment at 0.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_i32MacSpindleSettingTime, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);

                    if (idxi >= 0) {
                        if (valueLong >= 0) {
                            Spindle[idx].Increment = (int)valueLong;
                        }
                    }

                    // A failed read sets the in-position width to 0 rather than keeping an older
                    // value.
                    idxi = Direct.Parameters.Params.GetDouble((uint)ePrmId.m_dMacSpindleInPositionWidth, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueDouble);
                    if (idxi >= 0) {
                        Spindle[idx].Inpos = valueDouble;
                    } else {
                        Spindle[idx].Inpos = 0;
                    }
                }
                /*
                 *CHANNELS
                */
                channelType = 0;
                // Channel pass. Defaults come first, so a channel whose reads fail still ends up
                // named "ChannelN" with N = idx + 1, with every axis at -1 and unused.
                for (int idx = 0; idx < Channel.Length; idx++) {
                    Channel[idx] = new Ch();
                    Channel[idx].Name = "Channel" + (idx + 1).ToString();
                    Channel[idx].Used = false;
                    Channel[idx].Inch = false;
                    Channel[idx].Type = FormTypeEnum.None;
                    Channel[idx].AxBaseX = -1;
                    Channel[idx].AxBaseY = -1;
                    Channel[idx].AxBaseZ = -1;
                    Channel[idx].AxRot1 = -1;
                    Channel[idx].AxRot2 = -1;
                    Channel[idx].AxRot3 = -1;
                    Channel[idx].Increment = 1;
                    Channel[idx].MechanicalType = Mach5DType.None;
                    Channel[idx].Group = 0;

                    bool tMilPar = false;
                    str = string.Empty;
                    uint value1 = 0;
                    // Any nonzero value makes the channel work in inches. The axis pass later uses
                    // this to raise the increment of the channel's linear axes.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParFinishingInch, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        tMilPar = Convert.ToBoolean(valueLong);
                    }
                    Channel[idx].Inch = tMilPar;

                    str = string.Empty;
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParFinishingCh, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        // The stored form is offset by one, so a stored 1 becomes Mill. RobotType
                        // is reset first and read only for Robot channels.
                        Channel[idx].Type = (FormTypeEnum)Convert.ToUInt32(valueLong + 1);
                        Channel[idx].RobotType = RobotType.None;
                        if (Channel[idx].Type == FormTypeEnum.Robot) {
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotType, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0) {
                                Channel[idx].RobotType = (RobotType)valueLong;
                            }
                        }
                    }

                    // value1 starts at 0 for each channel, so a failed filter read leaves the
                    // channel unused with Group 0.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacChannelFilter, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        value1 = Convert.ToUInt32(valueLong);
                    }
                    Channel[idx].Group = (int)value1;

                    // Only a positive filter value makes a channel used. Used Mill, Lathe and
                    // Robot channels go into the index lists, while used channels of other forms
                    // are only counted.
                    if (value1 > 0) {
                        switch (Channel[idx].Type) {
                            case FormTypeEnum.Mill: { lIdxMil.Add(idx); } break;
                            case FormTypeEnum.Lathe: { lIdxLat.Add(idx); } break;
                            case FormTypeEnum.Robot: { lIdxRob.Add(idx); } break;
                        }
                        NumbOfUsedChannels++;
                        Channel[idx].Used = true;
                        // Resets the block-search window index of each used channel.
                        // ChProgSearchState must therefore have an entry for every channel index.
                        AlnoTo.Channel.BlockSearch.ChProgSearchState[idx].WindowIndex = -1;
                    } else {
                        Channel[idx].Used = false;
                    }

                    // The configured channel name replaces the "ChannelN" default only when the
                    // read succeeds.
                    idxi = Direct.Parameters.Params.GetString((uint)ePrmId.m_sMacChInfoName, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueString);
                    if (idxi >= 0) {
                        Channel[idx].Name = valueString;
                    }
                    str = string.Empty;
                    // The fallback of 2 on a failed read never takes effect, because the range
                    // check below also requires a successful read.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_iMacChannelIncremental, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        channelType = Convert.ToInt32(valueLong);
                    } else {
                        channelType = 2;
                    }
                    // Values 1 to 16 are accepted. The increment is 2, plus 1 for 2, 2 for 4, 3
                    // for 8 and 4 for 16, so 8 gives 5, while 1 or any other in-range value stays
                    // at 2. A failed read or an out-of-range value falls back to a raw setting of
                    // 2 and an increment of 3, the same as the value 2.
                    if (idxi >= 0 && channelType > 0 && channelType < 17) {
                        incrementProdSet[idx] = channelType;
                        Channel[idx].Increment = 2;
                        switch (incrementProdSet[idx]) {
                            case 2: {
                                    Channel[idx].Increment += 1;
                                }
                                break;
                            case 4: {
                                    Channel[idx].Increment += 2;
                                }
                                break;
                            case 8: {
                                    Channel[idx].Increment += 3;
                                }
                                break;
                            case 16: {
                                    Channel[idx].Increment += 4;
                                }
                                break;
                        }
                    } else {
                        incrementProdSet[idx] = 2;
                        Channel[idx].Increment = 3;
                    }
                    // Mirrors the result into ChIncrement for code that reads channel increments
                    // as an array.
                    ChIncrement[idx] = Channel[idx].Increment;

                    ArrayChannelsUsed[idx] = Channel[idx].Used;
                    int idxBaseX = -1;
                    int idxBaseY = -1;
                    int idxBaseZ = -1;
                    // Kinematic type and axis assignments are read only for used channels. Unused
                    // channels keep -1 for every axis.
                    if (Channel[idx].Used) {
                        idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParKinematicChain, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                        if (idxi >= 0) {
                            Channel[idx].MechanicalType = (Mach5DType)(valueLong);
                        }
                        // Robot channels name each of their axes directly with a 1-based
                        // parameter, converted to a 0-based index. Values outside 1 to
                        // NumberOfAxes leave -1. For example, a stored 3 gives AxBaseX = 2.
                        if (Channel[idx].Type == FormTypeEnum.Robot) {
                            int nAxesUsed = 0;
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotAxisBaseX, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0 && valueLong > 0 && valueLong <= Direct.Config.NumberOfAxes) {
                                Channel[idx].AxBaseX = (int)valueLong - 1;
                                nAxesUsed++;
                            }
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotAxisBaseY, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0 && valueLong > 0 && valueLong <= Direct.Config.NumberOfAxes) {
                                Channel[idx].AxBaseY = (int)valueLong - 1;
                                nAxesUsed++;
                            }
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotAxisBaseZ, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0 && valueLong > 0 && valueLong <= Direct.Config.NumberOfAxes) {
                                Channel[idx].AxBaseZ = (int)valueLong - 1;
                                nAxesUsed++;
                            }
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotAxisRotationA, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0 && valueLong > 0 && valueLong <= Direct.Config.NumberOfAxes) {
                                Channel[idx].AxRot1 = (int)valueLong - 1;
                                nAxesUsed++;
                            }
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotAxisRotationB, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0 && valueLong > 0 && valueLong <= Direct.Config.NumberOfAxes) {
                                Channel[idx].AxRot2 = (int)valueLong - 1;
                                nAxesUsed++;
                            }
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParRobotAxisRotationC, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0 && valueLong > 0 && valueLong <= Direct.Config.NumberOfAxes) {
                                Channel[idx].AxRot3 = (int)valueLong - 1;
                                nAxesUsed++;
                            }
                        } else {
                            // Other forms find X, Y and Z by scanning all axes. An axis qualifies
                            // when its function parameter is 1, 2 or 3 and its channel filter
                            // equals this channel's 1-based number. The function value then picks
                            // X, Y or Z.
                            for (uint idxAx = 0; idxAx < (uint)Direct.Config.NumberOfAxes; idxAx++) {
                                bool useMachAx = false;
                                int axParId = 0;
                                idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.AxParFunction, idxAx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                                if (idxi >= 0 && valueLong > 0 && valueLong < 4) {
                                    useMachAx = true;
                                    axParId = Convert.ToInt32(valueLong);
                                }
                                if (useMachAx) {
                                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisChannelFilter, idxAx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                                    if (idxi >= 0 && valueLong == (idx + 1)) {
                                        switch (axParId) {
                                            // The first qualifying axis for each role wins, and
                                            // later axes with the same role are ignored.
                                            case 1: { if (idxBaseX < 0) { idxBaseX = (int)idxAx; } } break;
                                            case 2: { if (idxBaseY < 0) { idxBaseY = (int)idxAx; } } break;
                                            case 3: { if (idxBaseZ < 0) { idxBaseZ = (int)idxAx; } } break;
                                        }

                                        // The scan stops as soon as all three roles are filled, so
                                        // later axes are not read for this channel.
                                        if (idxBaseX > -1 && idxBaseY > -1 && idxBaseZ > -1) {
                                            break;
                                        }
                                    }
                                }
                            }
                            Channel[idx].AxBaseX = idxBaseX;
                            Channel[idx].AxBaseY = idxBaseY;
                            Channel[idx].AxBaseZ = idxBaseZ;

                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParAdditionalAx1Num, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0) {
                                // The additional axes are stored as 1-based numbers. A stored 0
                                // gives -1, and unlike the robot case no upper bound is checked.
                                Channel[idx].AxRot1 = Convert.ToInt32(valueLong) - 1;
                            }

                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParAdditionalAx2Num, (uint)idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0) {
                                Channel[idx].AxRot2 = Convert.ToInt32(valueLong) - 1;
                            }

                        }
                    }
                    ArrayChannelsUsed[idx] = Channel[idx].Used;
                }
                // The lists are replaced only after the whole channel pass, with indices in
                // ascending order.
                ChIdxMill = lIdxMil.ToArray();
                ChIdxLathe = lIdxLat.ToArray();
                ChIdxRobot = lIdxRob.ToArray();

                /*
                 *AXIS
                */
                channelType = 0;
                // Axis pass. AxisUsedNum is reset here and counts axes that have a channel
                // assigned.
                AxisUsedNum = 0;
                for (uint idx = 0; idx < Axis.Length; idx++) {
                    Axis[idx] = new Ax();
                    Axis[idx].Name = "Not Used";
                    Axis[idx].Ch = 0;
                    Axis[idx].Rot = false;
                    int channelFilter = 0;
                    bool isRotary = false;
                    int drivParType = 0;

                    // str is empty at this point, because the channel pass cleared it and each
                    // axis clears it again after use. The name takes up to three character codes,
                    // each read only if the previous one was positive. An axis with no codes gets
                    // an empty name in place of "Not Used".
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParJogAx1, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        if (valueLong > 0) {
                            str += Convert.ToChar(valueLong).ToString();
                            idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParJogAx2, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                            if (idxi >= 0) {
                                if (valueLong > 0) {
                                    str += Convert.ToChar(valueLong).ToString();
                                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.ChParJogAx3, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                                    if (idxi >= 0) {
                                        if (valueLong > 0) {
                                            str += Convert.ToChar(valueLong).ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Axis[idx].DispName1 = str;
                    Axis[idx].Name = str;

                    str = string.Empty;
                    // An axis's channel filter is the 1-based number of its channel. A failed or
                    // negative read leaves 0, which means unassigned.
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisChannelFilter, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        if (valueLong >= 0) {
                            channelFilter = Convert.ToInt32(valueLong);
                        }
                    }
                    Axis[idx].Ch = channelFilter;

                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisFunction, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0) {
                        if (valueLong >= 0) {
                            // Bit 1 of the axis function value marks the axis as rotary.
                            isRotary = Convert.ToBoolean(Convert.ToUInt32(valueLong) & 0x2);
                        }
                    }
                    Axis[idx].Rot = isRotary;

                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisPositionEncoderType, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    // As with spindles, drivParType carries over from the encoder type when the
                    // converter-type read is zero or fails. Both the encoder index and the drive
                    // index require a type of 8 or more, otherwise they are 0.
                    if (valueLong > 0 && idxi >= 0) {
                        drivParType = Convert.ToInt32(valueLong);
                    }
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisPositionEncoderIndex, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (idxi >= 0 && drivParType >= 8) {
                        Axis[idx].EncoderIndex = Convert.ToInt32(valueLong);
                    } else {
                        Axis[idx].EncoderIndex = 0;
                    }

                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisDrivePositionDrivePositionConverterType, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);
                    if (valueLong > 0 && idxi >= 0) {
                        drivParType = Convert.ToInt32(valueLong);
                    }
                    idxi = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uMacAxisDrivePositionDrivePositionConverterIndex, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueLong, ref typeCode);

                    if (idxi >= 0 && drivParType >= 8) {
                        Axis[idx].DriveIndex = Convert.ToInt32(valueLong);
                    } else {
                        Axis[idx].DriveIndex = 0;
                    }

                    idxi = Direct.Parameters.Params.GetDouble((uint)ePrmId.m_dMacAxisInPositionWidth, idx, Direct.Parameters.Params.ePrmSrc.Machine, ref valueDouble);
                    if (idxi >= 0) {
                        Axis[idx].Inpos = valueDouble;
                    } else {
                        Axis[idx].Inpos = 0;
                    }
                    // The axis increment starts at 2 and becomes 3 for a linear axis on an inch
                    // channel, then adds the channel's step from incrementProdSet. For example, an
                    // inch channel with a raw setting of 4 gives 3 + 2 = 5 for a linear axis and 2
                    // + 2 = 4 for a rotary one. An axis whose channel number exceeds the channel
                    // count gets 3.
                    if (Axis[idx].Ch > 0) {
                        ArrayAxisUsed[idx] = true;
                        AxisUsedNum++;
                        AxIncrement[idx] = 2;
                        Axis[idx].Increment = 2;
                        if (Axis[idx].Ch <= Direct.Config.NumberOfChannels) {
                            // Channel numbers are 1-based, so the array index is Ch - 1.
                            if (Channel[Axis[idx].Ch - 1].Inch && !Axis[idx].Rot) {
                                AxIncrement[idx] = 3;
                            }
                            switch (incrementProdSet[Axis[idx].Ch - 1]) {
                                case 2: {
                                        AxIncrement[idx] += 1;
                                    }
                                    break;
                                case 4: {
                                        AxIncrement[idx] += 2;
                                    }
                                    break;
                                case 8: {
                                        AxIncrement[idx] += 3;
                                    }
                                    break;
                                case 16: {
                                        AxIncrement[idx] += 4;
                                    }
                                    break;
                            }

                            int idxCh = Axis[idx].Ch - 1;
                            // Robot axes get Name2 from their role in the channel's axis set,
                            // checked in the order shown, so the first matching role wins. SCARA
                            // robots use X, Y, Z and only the first rotation, which is named C. An
                            // axis that matches no role keeps Name2 null, and DispName2 copies
                            // that. Axes on other channel forms never get Name2 in this pass.
                            if (Channel[idxCh].Type == FormTypeEnum.Robot) {
                                if (Channel[idxCh].RobotType == RobotType.SerialVertical || Channel[idxCh].RobotType == RobotType.SerialCobot || Channel[idxCh].RobotType == RobotType.SerialVert1Lin) {
                                    if (Channel[idxCh].AxBaseX == idx) {
                                        Axis[idx].Name2 = "X";
                                    } else if (Channel[idxCh].AxBaseY == idx) {
                                        Axis[idx].Name2 = "Y";
                                    } else if (Channel[idxCh].AxBaseZ == idx) {
                                        Axis[idx].Name2 = "Z";
                                    } else if (Channel[idxCh].AxRot1 == idx) {
                                        Axis[idx].Name2 = "A";
                                    } else if (Channel[idxCh].AxRot2 == idx) {
                                        Axis[idx].Name2 = "B";
                                    } else if (Channel[idxCh].AxRot3 == idx) {
                                        Axis[idx].Name2 = "C";
                                    }
                                    Axis[idx].DispName2 = Axis[idx].Name2;
                                } else if (Channel[idxCh].RobotType == RobotType.SerialScara) {
                                    if (Channel[idxCh].AxBaseX == idx) {
                                        Axis[idx].Name2 = "X";
                                    } else if (Channel[idxCh].AxBaseY == idx) {
                                        Axis[idx].Name2 = "Y";
                                    } else if (Channel[idxCh].AxBaseZ == idx) {
                                        Axis[idx].Name2 = "Z";
                                    } else if (Channel[idxCh].AxRot1 == idx) {
                                        Axis[idx].Name2 = "C";
                                    }
                                    Axis[idx].DispName2 = Axis[idx].Name2;
                                }
                            }

                        } else {
                            AxIncrement[idx] = 3;
                        }
                        // Copies the result so that AxIncrement and the axis object hold the same
                        // value.
                        Axis[idx].Increment = AxIncrement[idx];
                    } else {
                        ArrayAxisUsed[idx] = false;
                    }
                }
                // ToolManagement is refreshed only when the whole parameter read finished without
                // an exception.
                ToolManagement.Update();
            } catch {
            }

            // This sits outside the try, so listeners are notified even when reading stopped
            // early.
            EventParModifiedFire(-1, -1);
        }

        /// <summary>
        /// These are filled by Init and indexed 0-based. Entries stay null until Init creates them.
        /// </summary>
        public static Ax[] Axis = null;
        public static Ch[] Channel = null;
        public static Ax[] Spindle = null;
        public static bool[] ArrayChannelsUsed = null;
        public static int[] ChIncrement = null;
        public static bool[] ArrayAxisUsed = null;
        public static byte AxisUsedNum = 0;
        public static int[] AxIncrement = null;
        public static bool[] ArraySpindlesUsed = null;

        /// <summary>
        /// Returns the 0-based index of a used channel of the given form. The search starts at
        /// iStartIndex itself and wraps around the Channel array, and it needs Init to have filled
        /// Channel. For example, with used mills at 1 and 3 among four channels: forward from 2
        /// gives 3, forward from 3 gives 3, backward from 2 gives 1, and backward from 0 gives 3.
        /// </summary>
        public static int GetNextChannel(int iStartIndex, FormTypeEnum iType, bool iBackward) {
            int result = iStartIndex;
            if (result < 0) {
                result = 0;
            }

            // For None there is no search: the clamped index just moves by one, with no bounds or
            // Used check. For example, a start of -5 going forward gives 1.
            if (iType == FormTypeEnum.None) {
                if (iBackward) {
                    return result - 1;
                }
                return result + 1;
            }

            int newresult = iStartIndex;
            if (iBackward) {
                // In between, backward
                int found = -1;
                // This loop starts from the unclamped start index, so a negative start skips it.
                for (int idx = newresult; idx >= 0; idx--) {
                    if (Channel[idx].Type == iType && Channel[idx].Used) {
                        found = idx;
                        break;
                    }
                }
                // Did not find, wrap around from the end
                if (found < 0) {
                    // The wrap search runs from the last channel down to just above result, so any
                    // hit is above result. found <= result therefore means nothing matched, and
                    // the clamped start is returned.
                    for (int idx = Channel.Length - 1; idx > result; idx--) {
                        if (Channel[idx].Type == iType && Channel[idx].Used) {
                            found = idx;
                            break;
                        }
                    }
                    // Nothing found, just use result
                    if (found <= result) {
                        found = result;
                    }
                }
                newresult = found;
            } else {
                // In between, forward
                int found = Channel.Length;
                // The forward search includes the start index, so a matching start channel returns
                // itself.
                for (int idx = result; idx < Channel.Length; idx++) {
                    if (Channel[idx].Type == iType && Channel[idx].Used) {
                        found = idx;
                        break;
                    }
                }
                // Did not find, wrap around from the start
                if (found >= Channel.Length) {
                    found = result;
                    // The forward wrap covers only indices below result. With no match, the
                    // clamped start is returned.
                    for (int idx = 0; idx < result; idx++) {
                        if (Channel[idx].Type == iType && Channel[idx].Used) {
                            found = idx;
                            break;
                        }
                    }
                }
                newresult = found;
            }
            return newresult;
        }
        /// <summary>
        /// Holds tool management flags taken from element 0 of the lathe tool control parameter.
        /// </summary>
        public struct sToolManageParam {
            public bool Enabled { get; private set; }
            public bool ToolCompRel { get; private set; }
            public void Update() {
                Int64 tmpL = 0;
                TypeCode typecode = TypeCode.Empty;

                int ret = Direct.Parameters.Params.GetInt64((uint)ePrmId.m_uGenLathToolCtrl, 0, Direct.Parameters.Params.ePrmSrc.Machine, ref tmpL, ref typecode);
                // Only a return of exactly 0 counts here, unlike the >= 0 checks in Init. On any
                // other return both flags keep their previous values. Bit 0 sets Enabled and bit 2
                // sets ToolCompRel.
                if (ret == 0) {
                    Enabled = ((tmpL & 0x1) != 0);
                    ToolCompRel = ((tmpL & 0x4) != 0);
                }
            }
        }

        /// <summary>
        /// Because this is a field of struct type, calling Update on it changes the stored value.
        /// If it were read through a property or copied to a local first, the update would apply to
        /// a copy and be lost.
        /// </summary>
        public static sToolManageParam ToolManagement;
    }
}
