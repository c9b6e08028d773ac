/*
 * Keeps the controller's machine parameters as an ordered list of parameter groups, and moves them
 * between group files, text parameter files and the controller. Param_Load_CPP rebuilds the
 * groups, resets the axis, spindle and channel tables, and subscribes the reference-point save
 * handler. It then opens every group file, pushes every value to the controller, and derives the
 * per-channel and per-axis column counts. LoadFile feeds a text file line by line to ReadLine,
 * which writes values into the matching groups. SaveFile writes the same grammar back out, and
 * saveXML stores each group's own file, either inline or on a background thread. The fields
 * ParamGroup, loadAllMod, currLoadStatus, threadReady and path carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using TelmeDor;
using AlnoTo;
using AlnoTo.Measure;
using Direct = AlnoTo.Direct;
using Parameters = AlnoTo.Parameters;
using MiriRel;
using GalveNia;
using CalraDor;
using System.Globalization;

namespace CalvoLio
{
    public class ParamClass : IDisposable
    {
        #region DelegatiEventi
		//Args: message:string
		public delegate void MessageEv(string _message);
		/// <summary>
		/// Raised with progress messages while a parameter file is loaded or saved
		/// </summary>
		public event MessageEv MessageEvent
		{
			// The accessors forward to the public field _MsEv, so a handler added through the
			// event and one assigned to the field land in the same delegate, which LoadFile and
			// SaveFile invoke directly.
			add { _MsEv += value; }
			remove { _MsEv -= value; }
		}

        /// <summary>
        /// Backing delegate for MessageEvent; LoadFile and SaveFile test it for null before each
        /// call, and Dispose sets it to null.
        /// </summary>
        public MessageEv _MsEv;

        #region ThreadRespEv
		//Args: ready:bool
		public delegate void ThreadResp(bool ready);
		/// <summary>
		/// Called when the save thread (threadSave) finish
		/// </summary>
		public event ThreadResp SaveEvent;
		#endregion
		#endregion

		#region Interface

		#region Fields

        /// <summary>
        /// Static, so one value is shared by every instance; it holds the last value passed to
        /// SendModifiedEventSet, and it is stored even when the controller call in that method then
        /// fails.
        /// </summary>
        private static bool bSendModifiedEvent = true;

        #endregion

		#region Properties

        /// <summary>
        /// Stores the flag, then passes its inverse to the controller's SetImport. A negative
        /// return is a communication error: it is reported as an unrecoverable message and a
        /// message box, and false is returned. Param_Load_CPP calls this with false before the bulk
        /// load and with true afterwards, on both its success and failure paths.
        /// </summary>
        public static bool SendModifiedEventSet(bool value)
        {
            bSendModifiedEvent = value;
            // Flag DontSendEvent == true o false!!!
            if (Direct.Parameters.Params.SetImport(!value) < 0)
            {
                // Any exception from the reporting calls is swallowed, so the caller still
                // receives false rather than an exception.
                try
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire((int)CMessages.msgType.Unrecoverable,
                                            (int)CMessages.msgClass.Parameters,
                                            902,
                                            "NCTrt communitacion error! in params SendModifiedEvent");

                    VELRETORMessageBox.Show(null, "NCTrt communitacion error!", "TORTADEX - ParamClass");
                }
                catch { }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Read-only view of the stored flag; it changes only through SendModifiedEventSet.
        /// </summary>
        public static bool SendModifiedEvent
        {
            get { return bSendModifiedEvent; }
        }

        #region IsDisposed

        /// <summary>
        /// Set in the finally block of Dispose(bool), so the cleanup body runs at most once per
        /// instance.
        /// </summary>
        private bool IsDisposed { get; set; }

        #endregion

        #endregion

		#region Methods

        #region Public

        #region Dispose

        public void Dispose()
        {
            // Runs the managed cleanup in the overload below with isDisposing set to true.
            Dispose(true);
        }

        /// <summary>
        /// On the first call with isDisposing true, this removes the static axis-save subscription,
        /// drops the event handlers and clears and releases the group list and the typed group
        /// references. The finally block marks the object disposed even if that cleanup throws, so
        /// later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                //if is NOT disposed,
                if (!IsDisposed)
                {
                    //if is disposing,
                    if (isDisposing)
                    {
                        #region dispose managed resources

                        //Delegati
                        AlnoTo.Measure.Axes.EventAxNeedSave -= new AlnoTo.Measure.Axes.AxPosSaveDelegate(axPosSave);
                        // The static Axes.EventAxNeedSave subscription is removed just above,
                        // because a static event holds a reference to this instance and would
                        // otherwise keep calling axPosSave after disposal.
                        SaveEvent = null;
                        _MsEv = null;

                        if (ParamGroup != null)
                            ParamGroup.Clear();
                        ParamGroup = null;
                        comp = null;
                        comp3D = null;
                        PitchPar = null;
                        StraPar = null;
                        GradPar = null;
                        AxLims = null;
                        RefPoint = null;
                        timers = null;
                        comp5D = null;

                        #endregion
                    }
                }
            }
            finally
            {
                //Well, this is disposed...
                IsDisposed = true;
            }
        }

        #endregion

        #endregion

		#region Private

        /// <summary>
        /// Handler for Axes.EventAxNeedSave, subscribed in Param_Load_CPP. While the
        /// reference-point group exists, it copies the real position of axis axNum into that group.
        /// It then asks for a save of all group files to Config.PathParams.
        /// </summary>
        private void axPosSave(bool needSave, int axNum)
        {
            if (RefPoint != null)
            {
                //Aggiorno posizioni macchina raggiunte
                //in parametri riferitmento
                RefPoint.ReadRealPos(axNum);
                // newThread is true, so the axis event returns without waiting for the save; if a
                // previous save is still running, saveXML drops this request.
                saveXML(Config.PathParams, true);        
            }
        }

        #region line parser

        /// <summary>
        /// Grammatica FAGOR
        /// a Num off set[b]
        /// d Num value
        /// 
        /// La lunghezza della linea è illimitata
        /// </summary>
        public tError ReadLine(string line, int errNum, int lineNum, int security, Control bform)
        {
            // Scans the line character by character. An N token selects a parameter by number
            // across all groups, and an A, H, L, P, S or T token sets a 1-based value index. A B
            // or D token then writes the value that follows into that index. Example: "N0105 L2 D4
            // " finds parameter 105 and stores "4" at index 1. The method returns null on success;
            // on failure it returns a tError carrying errNum, lineNum and the column i at which
            // the problem was found.
            int i = 0;
            int index = 0;
            int numero = 0;
            string strVal = "";
            // Until an N token finds a parameter, lineGroup stays at the first group; it is used
            // only to name the group in error messages.
            GroupElements lineGroup = ParamGroup[0];
            // -1 means that no parameter has been selected yet; B and D tokens seen in that state
            // are skipped without error.
            int searchIdx = -1;
            // Per-parameter answer state for write-protected groups: 0 means not yet asked, 1
            // means write without asking, 2 means skip the remaining values. Each N token resets
            // it to 0.
            int wr_no = 0;

            // Each case moves i past its whole token, and the loop's i++ then steps over the
            // separator that follows.
            for (i = 0; i < line.Length; i++)   // line length
            {
                switch (line[i])
                {
                    // These letters, and any character not listed in the switch, are stepped over
                    // one at a time without effect.
                    case 'C':
                    case 'M':
                    case 'O':
                    case 'Q':
                    case 'R':
                        break;
                    // The parameter number runs up to the next space. If no space follows,
                    // line[index] runs past the end of the string, the catch below turns this into
                    // an error, and so an N token needs a trailing space.
                    case 'N':
                        {
                            try
                            {
                                //trovo il numero
                                index = i + 1;
                                while (line[index] != ' ')
                                {
                                    index++;
                                }
                                // This turns index into the digit count. For "N0105 " with i at 0,
                                // the scan stops at 5, so index = 5 - 1 = 4 and the substring is
                                // "0105".
                                index -= i + 1;
                                strVal = line.Substring(i + 1, index);
                                searchIdx = -1;
                                numero = 0;
                                foreach (GroupElements l in ParamGroup)
                                {
                                    // Convert.ToUInt32 throws on an empty or non-digit string, and
                                    // the catch reports it. The first group whose SearchNumber
                                    // returns 0 or more wins, and numero is cleared, so an index
                                    // letter must follow this N token.
                                    searchIdx = l.SearchNumber(Convert.ToUInt32(strVal));
                                    if (searchIdx > -1)
                                    {
                                        lineGroup = (GroupElements)l;
                                        wr_no = 0;

                                        // On parameter 5100, i is set to the line length, which
                                        // ends the outer scan. The rest of that line is ignored
                                        // and the method returns null.
                                        if (lineGroup[searchIdx].Number == 5100)
                                        {
                                            i = line.Length;
                                            break;
                                        }
                                        else
                                            break;
                                    }
                                }

                                // No group knows this number, so the line fails with the number
                                // text attached to the message.
                                if (searchIdx < 0)
                                {
                                    //return errore
                                    return new tError(errNum, lineNum, i, CalvoLio_Resource.Param_FndNum_Err + strVal, line, strVal);
                                }

                                // Moves i onto the space after the digits: with i at 0 and 4
                                // digits, i becomes 5, and the loop's i++ goes on at 6.
                                i += (index + 1);
                            }
                            catch
                            {
                                // Reached on a missing trailing space or a non-numeric number;
                                // both are reported with the same message as an unknown number.
                                return new tError(errNum, lineNum, i, CalvoLio_Resource.Param_FndNum_Err + strVal, line, strVal);
                            }
                        }
                        break;
                    case 'A':
                    case 'H':
                    case 'L':
                    case 'P':
                    case 'S':
                    case 'T':
                        // Index letter: the digits up to the next space become numero. As with N,
                        // a missing trailing space throws and becomes an error.
                        try
                        {
                            index = i + 1;
                            while (line[index] != ' ')
                            {
                                index++;
                            }
                            index -= i + 1;
                            strVal = line.Substring(i + 1, index);
                            numero = 0;
                            // numero is cleared first so a failed parse leaves 0.
                            // NumberStyles.None accepts digits only, with no sign and no spaces,
                            // so "L2" gives 2 and "L-2" is an error naming the current group.
                            numero = int.Parse(strVal, NumberStyles.None);
                            i += (index + 1);
                        }
                        catch
                        {
                            return new tError(errNum, lineNum, i, CalvoLio_Resource.Param_Num_Err, line, lineGroup.Name);
                        }
                        break;
                    case 'B':
                    case 'D':
                        {
                            // A value is used only when a parameter has been found and an index
                            // has been set; "N0105 D4 " without an index letter silently ignores
                            // the value.
                            if ((searchIdx > -1) && (numero != 0))
                            {
                                // The value starts right after the B or D; unlike other tokens, it
                                // may end at the end of the line without a trailing space.
                                index = i + 1; //inizio valore
                                int old_index = i + 1;
                                char delim = ' ';
                                // A leading double quote makes the closing quote the delimiter and
                                // moves the start past it, so a quoted value may contain spaces.
                                if (line[index] == '"')
                                {
                                    delim = '"';
                                    old_index++;
                                    index++;
                                }
                                // The index == i + 1 test stops the very first character from
                                // ending an unquoted scan. Example: "D 4 " does not stop on the
                                // space at i + 1; it reads " 4", which the Trim below turns into
                                // "4". For a quoted value, the scan starts at i + 2, so it ends at
                                // the first closing quote.
                                while ((index < line.Length) && ((line[index] != delim) || (index == (i + 1))))
                                {
                                    index++;
                                }
                                // Remembers the delimiter position; after a successful write or
                                // skip, i is set there so the loop's i++ steps past the space or
                                // closing quote.
                                int end_line = index;

                                index -= old_index; //leggiamo da line (valore) per index caratteri
                                // For D"AB C", old_index is the first character after the quote
                                // and the scan stops at the closing quote, so four characters "AB
                                // C" are taken.
                                strVal = line.Substring(old_index, index);
                                // Tolgo gli spazi dalla stringa
                                strVal = strVal.Trim();

                                try
                                {
                                    bool writeMe = true;
                                    // A non-zero wrEff marks a group whose values need
                                    // confirmation according to loadAllMod (0 ask, 1 write all, 2
                                    // skip all); groups with zero are always written.
                                    if (lineGroup.wrEff != 0)
                                    {
                                        // The question is asked once per parameter, and only while
                                        // neither a global answer (loadAllMod) nor an answer for
                                        // this parameter (wr_no) exists.
                                        if (loadAllMod == 0 && wr_no == 0)
                                        {
                                            // Yes writes this value and every later protected one
                                            // without asking again, and No skips this value and
                                            // every later protected one. Cancel skips only the
                                            // remaining values of the current parameter, because
                                            // the next N token resets wr_no.
                                            switch (VELRETORMessageBox.Show(bform, CalvoLio_Resource.Question_All + lineGroup[searchIdx].Number + " " + lineGroup[searchIdx].Name, CalvoLio_Resource.Question_Title, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1))
                                            {
                                                case VELRETORDialogResult.Cancel:
                                                    writeMe = false;
                                                    wr_no = 2;
                                                    break;
                                                case VELRETORDialogResult.No:
                                                    {
                                                        writeMe = false;
                                                        loadAllMod = 2;
                                                        break;
                                                    }
                                                case VELRETORDialogResult.Yes:
                                                    loadAllMod = 1;
                                                    break;
                                                // An OK result sets wr_no to 1, so later values of
                                                // the same parameter are written without a new
                                                // question.
                                                case VELRETORDialogResult.OK:
                                                    wr_no = 1;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // After a global No, or after a Cancel for this
                                            // parameter, the value is skipped; after a global Yes,
                                            // writeMe stays true.
                                            if (loadAllMod == 2 || wr_no == 2) writeMe = false;
                                        }
                                    }
                                    // Reserved parameters and those with effect ef_updNcData are
                                    // never written from a file, but their value token is still
                                    // consumed below, so parsing goes on.
                                    if (writeMe == true && lineGroup[searchIdx].Effect != Direct.Parameters.Params.parEffect.ef_reserved &&
                                           lineGroup[searchIdx].Effect != Direct.Parameters.Params.parEffect.ef_updNcData)                                    
                                    {
                                        if (line[i] == 'B')
                                        {
                                            // A B value is a base-2 string converted to a byte and
                                            // stored as decimal text: "00000101" becomes "5". More
                                            // than 8 digits, or any character other than 0 or 1,
                                            // throws and becomes a line error.
                                            byte b = Convert.ToByte(strVal, 2);
                                            // The file's index is 1-based and the element's value
                                            // index is 0-based; SaveFile writes j + 1 for the same
                                            // reason.
                                            lineGroup.SetVal(searchIdx, numero - 1, b.ToString());
                                        }
                                        else
                                            lineGroup.SetVal(searchIdx, numero - 1, strVal);
                                    }
                                    // Also reached when the value was skipped, so a skipped value
                                    // never gets parsed as further tokens.
                                    i = end_line;
                                }
                                catch
                                {
                                    return new tError(errNum, lineNum, i, CalvoLio_Resource.Param_Num_Err, line, lineGroup.Name);
                                }
                            }
                        }
                        break;
                }
            }

            // null tells LoadFile that the line produced no error.
            return null;
        }

        #endregion

        /// <summary>
        /// Copies the channel timers and counters into controller parameters 2300 to 2308 through
        /// the Internal caller. Only channels marked used in ArrayChannelsUsed are copied, and
        /// calcIncrement fills that array. SaveFile calls this first, so a saved file carries the
        /// current counters.
        /// </summary>
        public void UpdateTimersCounter()
        {
            // The power-on time is read from channel 0 only and written to element 0 of parameter
            // 2300.
            Int64 pwron = AlnoTo.Channel.TimersCounters.ChTimersCounters[0].PwrOnTime;
            int ret1 = Direct.Parameters.Params.SetInt64(2300, 0, TypeCode.Int64, Direct.Parameters.Params.ePrmCaller.Internal, pwron);

            // idx is also the element index of each per-channel parameter, so channel 3 writes
            // element 3 of 2301 through 2308.
            for (int idx = 0; idx < Config.NumberOfChannels; idx++)
            {
                if (Parameters.Params.ArrayChannelsUsed[idx])
                {
                    ret1 = Direct.Parameters.Params.SetInt64(2300, 0, TypeCode.Int64, Direct.Parameters.Params.ePrmCaller.Internal, pwron);

                    ret1 = Direct.Parameters.Params.SetInt64(2301, (uint)idx, TypeCode.Int64, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].OprtTime);

                    ret1 = Direct.Parameters.Params.SetInt64(2302, (uint)idx, TypeCode.Int64, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].CuttigTime);

                    ret1 = Direct.Parameters.Params.SetInt64(2303, (uint)idx, TypeCode.Int64, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].IntervalMeter);

                    ret1 = Direct.Parameters.Params.SetInt64(2304, (uint)idx, TypeCode.Int64, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].PartTime);

                    // The part counters 2306 to 2308 are passed with TypeCode.UInt32, while the
                    // times above use Int64.
                    ret1 = Direct.Parameters.Params.SetInt64(2306, (uint)idx, TypeCode.UInt32, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].TotalParts);

                    ret1 = Direct.Parameters.Params.SetInt64(2307, (uint)idx, TypeCode.UInt32, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].MachndParts);

                    ret1 = Direct.Parameters.Params.SetInt64(2308, (uint)idx, TypeCode.UInt32, Direct.Parameters.Params.ePrmCaller.Internal, AlnoTo.Channel.TimersCounters.ChTimersCounters[idx].ReqrdParts);
                }
            }
        }

        #endregion

        #region thread Save

        /// <summary>
        /// Array of the parameters subset.
        /// </summary>
        public List<GroupElements> ParamGroup;
        public Compensation comp;
        public Compen3D comp3D;
        public PitchErrComp PitchPar;
        public StraightnessComp StraPar;
        public GradientComp GradPar;
        public AxisLimits AxLims;
        /// <summary>
        /// RefPoint and timers are private typed references to objects that also sit in ParamGroup,
        /// so changes made through them show up in the group list. CreateParamGroups replaces them
        /// whenever the list is rebuilt.
        /// </summary>
        ReferencePoint RefPoint;
        Timers_Counters timers;
        public FiveAxisCompensation comp5D;
        public TelmeDor.NCTSoftKeyForm FatherForm;

        /// <summary>
		/// File name path
		/// eg. "c:/VELRETOR/mch_prm/nc01//"
		/// </summary>
		string path = "";
		
		/// <summary>
		/// thread that saves the parameters
		/// </summary>
		Thread saveThread;
		
		/// <summary>
		/// thread ready for new request
		/// true at the start
		/// </summary>
		bool threadReady = true;

        /// <summary>
        /// Load mode for write protected parameters:
        /// 0 ask, 1 write them all, 2 skip them all
        /// </summary>
        int loadAllMod = 0;
        /// <summary>
        /// Running percentage for the welcome progress events; it is carried through group opening,
        /// the symbol table, the compensation files and sendAll within one load.
        /// </summary>
        int currLoadStatus = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParamClass"/> class.
        /// </summary>
        public ParamClass()
        {
            // Sets the culture first so the resource strings show in the current UI language. Then
            // it builds the groups and compensation objects without reading any file;
            // Param_Load_CPP builds them again when it loads.
            CalvoLio_Resource.Culture = TelmeDor.Language.Culture;

            CreateParamGroups();
            comp = new Compensation();
            comp3D = new Compen3D();
        }

        /// <summary>
        /// Rebuilds the list in a fixed order. That order decides which group wins in ReadLine and
        /// ModifyParam when groups are searched, the order of lines in SaveFile, and the order of
        /// files written by threadSave.
        /// </summary>
        void CreateParamGroups()
        {
            // The capacity of 3 is only a starting size; the list grows to hold all 40 groups
            // added below.
            ParamGroup = new List<GroupElements>(3);

            // Each constructor gets the running total after its step has been added, because +=
            // runs before the call: SystemConfig gets 6, AxisConfig 12, Coordinates 23 and
            // Feedrate 41.
            UInt32 paraNum_ = 6;

            //SystemConfig
            ParamGroup.Add(new SystemConfig(paraNum_));
            //AxisConfig
            ParamGroup.Add(new AxisConfig(paraNum_ += 6));
            //Coordinates
            ParamGroup.Add(new Coordinates(paraNum_ += 11));
            //FeedRate
            ParamGroup.Add(new Feedrate(paraNum_ += 18));
            //Acceleration
            ParamGroup.Add(new Acceleration(paraNum_ += 22));
            //AxisServo
            ParamGroup.Add(new AxisServo(paraNum_ += 10));
            //SpindleControl
            ParamGroup.Add(new SpindleControl(paraNum_ += 40));
            //SpindleServo
            ParamGroup.Add(new SpindleServo(paraNum_ += 36));
            //ReferencePoint
            ParamGroup.Add((RefPoint = new ReferencePoint(paraNum_ += 25)));
            // An assignment inside Add keeps a typed field pointing at the same object that goes
            // into the list, as for RefPoint above and for timers, PitchPar, StraPar, GradPar and
            // comp5D below.
            ParamGroup.Add(AxLims = new AxisLimits(paraNum_ += 10));
            ParamGroup.Add(new PositionSwitches(paraNum_ += 10));
            ParamGroup.Add(new PLCConstants(paraNum_ += 3));
            ParamGroup.Add(new Program(paraNum_ += 12));
            ParamGroup.Add(new ToolCompensation(paraNum_ += 18));
            ParamGroup.Add(new DrillingCycles(paraNum_ += 17));
            ParamGroup.Add(new TurningCycles(paraNum_ += 12));
            ParamGroup.Add(new Macro(paraNum_ += 15));
            ParamGroup.Add(new ElectronicGearBox(paraNum_ += 29));
            ParamGroup.Add(new Chuck_TailstockBarrier(paraNum_ += 7));
            ParamGroup.Add(new ToolHolderIntf(paraNum_ += 15));
            ParamGroup.Add(new AxisRecomposition(paraNum_ += 4));
            ParamGroup.Add(new MultichannelControl(paraNum_ += 9));
            ParamGroup.Add(timers = new Timers_Counters(paraNum_ += 3));
            ParamGroup.Add(new ManualHandle(paraNum_ += 9));
            ParamGroup.Add(PitchPar = new PitchErrComp(paraNum_ += 1));
            ParamGroup.Add(StraPar = new StraightnessComp(paraNum_ += 11));
            ParamGroup.Add(new _3DimComp(paraNum_ += 43));
            ParamGroup.Add(GradPar = new GradientComp(paraNum_ += 12));
            ParamGroup.Add(new ToolManagement(paraNum_ += 9));
            ParamGroup.Add(new SkipFunction(paraNum_ += 25));
            ParamGroup.Add(new HSHPControl(paraNum_ += 20));
            ParamGroup.Add(new FiveAxisMachining(paraNum_ += 13));
            ParamGroup.Add(new Pallet(paraNum_ += 30));
            ParamGroup.Add(comp5D = new FiveAxisCompensation(paraNum_ += 20));
            ParamGroup.Add(new RobotControl(paraNum_ += 27));
            ParamGroup.Add(new RobotDynamics(paraNum_ += 6));
            ParamGroup.Add(new RobotRanges(paraNum_ += 6));
            ParamGroup.Add(new RobotConmpensation(paraNum_ += 3));
            ParamGroup.Add(new Emulator(paraNum_ += 8));
            ParamGroup.Add(new PCSettings(paraNum_ += 1));
        }


        /// <summary>
        /// Load parameters from CPP - rf_param.
        /// </summary>
        public bool Param_Load_CPP()
        {
            // Order matters: the axis, spindle and channel tables are reset and the groups rebuilt
            // before any file is opened, and calcIncrement runs last, once the loaded values are
            // in the controller.
            try
            {
                CalvoLio_Resource.Culture = TelmeDor.Language.Culture;

                // Switches the controller to import mode for the bulk load, so each value written
                // during loading is not signalled as a modification.
                SendModifiedEventSet(false);

                // Default entries: every axis is named Table_NotUsed with channel 0, which
                // calcIncrement later treats as unused with an empty display name, and every
                // spindle is named "S".
                for (int i = 0; i < Config.NumberOfAxes; i++)
                {
                    Parameters.Params.Axis[i] = new Parameters.Params.Ax();
                    Parameters.Params.Axis[i].Name = CalvoLio_Resource.Table_NotUsed;
                    Parameters.Params.Axis[i].Ch = 0;
                    Parameters.Params.Axis[i].Rot = false;
                }
                for (int i = 0; i < Config.NumberOfSpindles; i++)
                {
                    Parameters.Params.Spindle[i] = new Parameters.Params.Ax();
                    Parameters.Params.Spindle[i].Name = "S";
                    Parameters.Params.Spindle[i].Ch = 0;
                    Parameters.Params.Spindle[i].Rot = true;
                }

                for (int i = 0; i < Config.NumberOfChannels; i++)
                {
                    Parameters.Params.Channel[i] = new Parameters.Params.Ch();
                    Parameters.Params.Channel[i].Name = "Channel" + (i + 1);
                    Parameters.Params.Channel[i].Used = false;
                    Parameters.Params.Channel[i].Inch = false;
                    Parameters.Params.Channel[i].Type = Parameters.Params.FormTypeEnum.MillTurn;
                }

                // Fresh groups replace any from an earlier load, together with the typed
                // references such as RefPoint and timers.
                CreateParamGroups();
                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currLoadStatus, CalvoLio_Resource.Par_BaseParam);

                // Removing before adding keeps exactly one subscription when this method runs more
                // than once, because a new delegate for the same instance and method compares
                // equal to the old one.
                AlnoTo.Measure.Axes.EventAxNeedSave -= new AlnoTo.Measure.Axes.AxPosSaveDelegate(axPosSave);
                AlnoTo.Measure.Axes.EventAxNeedSave += new AlnoTo.Measure.Axes.AxPosSaveDelegate(axPosSave);

                // Opens the group files, pushes all values to the controller and moves the
                // progress up to 100.
                DataSetLoad();

                // Must follow DataSetLoad, because it reads parameter 105 from the controller and
                // the axis and spindle tables that loading has filled.
                calcIncrement();

                SendModifiedEventSet(true);
                return true;
            }
            catch (Exception exc)
            {
                // On any exception, import mode is switched off again, the error text is reported
                // as message 65, and false is returned.
                SendModifiedEventSet(true);
                CMessages.SetMsgFromCSharp((int)CMessages.msgType.Unrecoverable,
                        (int)CMessages.msgClass.Parameters,
                        65,
                        (int)0, (int)0, (int)0, 0,
                        exc.Message + "");
                return false;
            }
        }


        /// <summary>
        /// Moves .sys files from Config.PathNameConfig into Config.PathParams by copying with
        /// overwrite and then deleting the source. It then opens each group from Config.PathParams,
        /// builds the symbol table and opens the compensation files. Last, it sends every value to
        /// the controller.
        /// </summary>
        private void DataSetLoad()
        {
            // Load parameters
            Config.DirCreate(Config.PathNameMemConfig);
            Config.DirCreate(Config.PathParams);
            // The folders are created above before any group is opened, so Open and Save always
            // have an existing target folder.
            DirectoryInfo dirInfo = new DirectoryInfo(Config.PathNameConfig);
            FileInfo[] Files = dirInfo.GetFiles();
            foreach (FileInfo f in Files)
            {
                // The extension test is lower-cased, so "A.SYS" and "a.sys" are both moved.
                if (f.Extension.ToLower() == ".sys")
                {
                    File.Copy(f.FullName, Config.PathParams + f.Name, true);
                    f.Delete();
                }
            }

            foreach (GroupElements v in ParamGroup)
            {
                // A group that fails to open is reported as message 62 with its name, but loading
                // goes on with the next group.
                if (!v.Open(Config.PathParams))
                {
                    CMessages.SetMsgFromCSharp((int)CMessages.msgType.MessageBoxOk, (int)CMessages.msgClass.System, 62, 0, 0, 0, 0, v.Name);
                };
                currLoadStatus += 1;
                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currLoadStatus, v.Name);
            }

            // loadSym adds 30 to the progress only when every parameter number is unique.
            loadSym();

            //Load Backlash
            comp = new Compensation();
            comp3D = new Compen3D();
            // comp and comp3D are replaced with new objects each load; each Open takes the current
            // progress and returns the updated value.
            currLoadStatus = comp.Open(Config.PathParams, currLoadStatus);
            currLoadStatus = comp3D.Open(Config.PathParams, currLoadStatus);
            // sendAll spreads the rest of the progress up to 100 over the groups.
            sendAll();

            VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, 100, CalvoLio_Resource.Par_Loading_Param);
        }

        /// <summary>
        /// Adds every parameter of every group to a table sorted by number. SortedList.Add throws
        /// ArgumentException on a repeated number; the catch reports it as message 75, and the
        /// progress step is then skipped.
        /// </summary>
        private void loadSym()
        {
            // 3000 is only the starting capacity; the list grows past it.
            SortedList<uint, BaseElements> searchTable = new SortedList<uint, BaseElements>(3000);
            // load symbol tab
            try
            {
                foreach (GroupElements v in ParamGroup)
                {
                    for (int i = 0; i < v.Count; i++)
                    {
                        searchTable.Add(v[i].Number, v[i]);
                    }
                }
                currLoadStatus += 30;
                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currLoadStatus, CalvoLio_Resource.Par_SymTable);
            }
            catch (Exception exc)
            {
                CMessages.SetMsgFromCSharp((int)CMessages.msgType.MessageBoxOk, (int)CMessages.msgClass.Parameters, 75, 0, 0, 0, 0, exc.Message);
            }
        }

        /// <summary>
        /// Writes every value index of every parameter to the controller through WriteParam, in
        /// group order. An exception stops the whole send and is reported as message 73; values
        /// already written stay in the controller.
        /// </summary>
        private void sendAll()
        {
            int sendIndex = 0;
            int singleLoad;
            try
            {
                // Groups per progress step, with integer division: 40 groups and a progress of 70
                // give 40 / 30 + 1 = 2, so progress rises by one every second group. The
                // subtraction leaves a zero divisor when the progress is already 100.
                singleLoad = ParamGroup.Count / (100 - currLoadStatus) + 1;
                foreach (GroupElements v in ParamGroup)
                {
                    sendIndex++;
                    if (sendIndex % singleLoad == 0)
                    {
                        currLoadStatus++;
                        VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currLoadStatus, CalvoLio_Resource.Par_SendCPP);
                    }

                    for (int numero = 0; numero < v.Count; numero++)
                    {
                        // values.Length sets how many indices each parameter has, so each value of
                        // a per-axis or per-channel parameter is sent separately.
                        for (int idx = 0; idx < v[numero].values.Length; idx++)
                        {
                            v[numero].WriteParam(idx);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CMessages.SetMsgFromCSharp((int)CMessages.msgType.MessageBoxOk, (int)CMessages.msgClass.Parameters, 73, 0, 0, 0, 0, exc.Message);
            }
        }

        // aggiornamento dati relativi all'incremento nella lettura da PLC
        private void calcIncrement()
        {
            // Derives the column counts ChIncrement per channel and AxIncrement per axis, along
            // with the used flags and display names, from the tables filled during loading.
            Int64 val_ris = 0;
            TypeCode type_ris = TypeCode.Empty;
            int[] array_mod = new int[Config.NumberOfChannels];
            bool[] array_inch = new bool[Config.NumberOfChannels];

            // controllo quali canali sono in doppia risoluzione
            // e assegno l'incremento da usare per i canali
            // poi assegno l'incremento agli assi
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                // UpdateTimersCounter reads this array later to choose which channels to copy.
                Parameters.Params.ArrayChannelsUsed[i] = Parameters.Params.Channel[i].Used;
                // Reads element i of parameter 105 from the controller. A value of 2, 4, 8 or 16
                // adds 1, 2, 3 or 4 to the base of 2; any other value leaves 2. Example: 8 gives
                // ChIncrement 5.
                if (Direct.Parameters.Params.GetInt64(105, (uint)i, Direct.Parameters.Params.ePrmSrc.CPP, ref val_ris, ref type_ris) >= 0)
                {
                    array_mod[i] = (int)val_ris;

                    // due colonne per dare la possibilità di visualizzare il valore riferito in inch
                    // più le colonne necessarie per le risoluzioni ulteriori
                    Parameters.Params.ChIncrement[i] = 2;
                    switch (array_mod[i])
                    {
                        case 2:
                            Parameters.Params.ChIncrement[i]++;
                            break;
                        case 4:
                            Parameters.Params.ChIncrement[i] += 2;
                            break;
                        case 8:
                            Parameters.Params.ChIncrement[i] += 3;
                            break;
                        case 16:
                            Parameters.Params.ChIncrement[i] += 4;
                            break;
                    }
                }
                else
                {
                    // If the read fails, the channel is treated as if it had read 2, and for the
                    // same reason its ChIncrement is 3.
                    array_mod[i] = 2;
                    // una colonna per il valore riferito in inch e una per ogni risoluzione
                    Parameters.Params.ChIncrement[i] = 3;
                }
            }

            for (int i = 0; i < Config.NumberOfAxes; i++)
            {
                // Axis Ch is 1-based: 0 means not assigned, and channel 1 is index 0 of Channel
                // and array_mod.
                if (Parameters.Params.Axis[i].Ch > 0)
                {
                    // determino se l'asse è usato o no
                    Parameters.Params.ArrayAxisUsed[i] = true;

                    Parameters.Params.AxIncrement[i] = 2;
                    // A channel number within Direct.Config.NumberOfChannels gets base 2, or 3 for
                    // a linear axis on an inch channel, plus the channel's step. Example: inch
                    // channel, linear axis, channel value 4 gives 3 + 2 = 5.
                    if (Parameters.Params.Axis[i].Ch <= Direct.Config.NumberOfChannels)
                    {
                        if (Parameters.Params.Channel[(int)Parameters.Params.Axis[i].Ch - 1].Inch == true && Parameters.Params.Axis[i].Rot == false)
                        {
                            Parameters.Params.AxIncrement[i] = 3;
                        }
                        switch (array_mod[(int)(Parameters.Params.Axis[i].Ch) - 1])
                        {
                            case 2:
                                Parameters.Params.AxIncrement[i]++;
                                break;
                            case 4:
                                Parameters.Params.AxIncrement[i] += 2;
                                break;
                            case 8:
                                Parameters.Params.AxIncrement[i] += 3;
                                break;
                            case 16:
                                Parameters.Params.AxIncrement[i] += 4;
                                break;
                        }
                    }
                    else
                    {
                        // A channel number above the channel count gets a fixed 3, without the
                        // inch or resolution steps.
                        Parameters.Params.AxIncrement[i] = 3;
                    }
                }
                else
                {
                    Parameters.Params.ArrayAxisUsed[i] = false;
                }
                // The placeholder name set in Param_Load_CPP gives an empty display name, so
                // unassigned axes show nothing.
                if (Parameters.Params.Axis[i].Name == CalvoLio_Resource.Table_NotUsed)
                {
                    Parameters.Params.Axis[i].DispName1 = "";
                }
                else
                {
                    Parameters.Params.Axis[i].DispName1 = Parameters.Params.Axis[i].Name;
                }
            }

            for (int i = 0; i < Config.NumberOfSpindles; i++)
            {
                // A spindle with a channel above 0 is marked used; its display names are copied
                // whether or not it is assigned.
                if (Parameters.Params.Spindle[i].Ch > 0)
                {
                    Parameters.Params.ArraySpindlesUsed[i] = true;

                    // The axis at the same index as the spindle is compared; when both have the
                    // same name, that axis is cleared from the used-axis array set just above.
                    if (Parameters.Params.Axis[i].Name == Parameters.Params.Spindle[i].Name)
                    {
                        Parameters.Params.ArrayAxisUsed[i] = false;
                    }
                }
                Parameters.Params.Spindle[i].DispName1 = Parameters.Params.Spindle[i].Name;
                Parameters.Params.Spindle[i].DispName2 = Parameters.Params.Spindle[i].Name2;
            }
        }

        /// <summary>
        /// se c'è un riferimento a un parametro, lo modifico
        /// </summary>
        /// <param name="num"></param>
        /// <param name="idx"></param>
        /// <param name="value"></param>
        public bool ModifyParam(uint num, int idx, string value)
        {
            // Sets one value of a parameter found by number. The search goes through the groups in
            // list order and stops at the first group that has the number.
            try
            {
                int j = -1;

                foreach (GroupElements v in ParamGroup)
                {
                    // idx is 1-based, and SetVal gets idx - 1. The method returns false for an
                    // unknown number, and also when SetVal throws.
                    j = v.SearchNumber(num);
                    if (j >= 0)
                    {
                        // devo sempre decrementare di uno l'indice
                        v.SetVal(j, idx - 1, value);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Search a parameter and modify it after loading way of the params
        /// </summary>
        public ArrayList LoadFile(string filename, int security, Control bform, bool writeProtectData)
        {
            // Applies a text parameter file line by line through ReadLine and returns the
            // collected tError objects; an empty list means every line applied. A line error does
            // not stop loading, so earlier and later lines are still applied.
            tError error;
            int lineCtr = 0;
            double pos = 0;
            ArrayList fileError = new ArrayList();
            try
            {
                // writeProtectData true writes protected groups without prompting. Otherwise
                // ReadLine asks the first time it meets a protected value.
                loadAllMod = 0;
                if (writeProtectData) loadAllMod = 1;

                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader fileIn = new StreamReader(fs))
                    {
                        // Peek returns -1 at end of stream, so every line is read, including a
                        // last line without a newline.
                        while (fileIn.Peek() >= 0)
                        {
                            lineCtr++;
                            // fileError.Count + 1 numbers the errors one after another, while
                            // lineCtr gives the position of the line in the file.
                            error = ReadLine(fileIn.ReadLine(), fileError.Count + 1, lineCtr, security, bform);
                            if (error != null)
                            {
                                fileError.Add(error);
                            }


                            // fs.Position is the underlying stream position, which StreamReader
                            // moves ahead in buffered blocks, so the percentage can run ahead of
                            // the lines actually parsed.
                            pos = (double)((double)fs.Position / (double)fs.Length * 100);
                            if (_MsEv != null)
                            {
                                _MsEv(CalvoLio_Resource.StrVal_Load + pos.ToString("F0") + "%");
                            }
                        }
                    }
                }
                if (_MsEv != null)
                {
                    _MsEv("");
                }
            }
            catch
            {
                // An exception such as a missing file ends the load with one extra error entry;
                // values from lines already read stay applied.
                fileError.Add(new tError(fileError.Count + 1, lineCtr, 0, CalvoLio_Resource.Param_Load_Br, "", ""));
            }
            // The load mode goes back to 0 on both paths, so the next call starts from its own
            // setting.
            loadAllMod = 0;
            return fileError;
        }

        /// <summary>
        /// Save All Parameters to a File
        /// </summary>
        public bool SaveFile(string filename)
        {
            int singleNum = 0;
            try
            {
                //forzo l'estesione .par per superare un bug di windows forms che non aggiunge
                //il .par nel save dialog
                if(filename.Length<4 || filename.Substring(filename.Length-4).ToLower()!=".par")
                    filename=filename + ".par";
                //se il file esiste lo prendo "by reference" per mandare un evento di file modified
                FileInfo fi = new FileInfo(filename);
                // Whether the file existed before writing is passed on in the file-modified event
                // after the save. A name without ".par" has the extension added above: "mch"
                // becomes "mch.par", while "A.PAR" is kept.
                bool fileExisted = false;
                if (fi.Exists) fileExisted = true;

                // Pushes the current timers and counters into the controller before the groups
                // read back their values below.
                UpdateTimersCounter();

                using (StreamWriter sw = new StreamWriter(filename))
                {
                    foreach (GroupElements v in ParamGroup)
                    {
                        singleNum++;
                        if (_MsEv != null)
                        {
                            _MsEv(CalvoLio_Resource.Param_Saving + " " + ((double)singleNum / (double)ParamGroup.Count * 100).ToString("F0") + "%");
                        }

                        // Refreshes the group's values from the controller before they are
                        // written, so the file shows current values rather than those from the
                        // last load.
                        v.GetValuesFromRt();
                        for (int i = 0; i < v.Count; i++)
                        {
                            // Reserved parameters are left out of the file, just as ReadLine never
                            // writes them.
                            if (v[i].Effect != Direct.Parameters.Params.parEffect.ef_reserved)
                            {
                                try
                                {
                                    // Each parameter becomes one line, in the grammar ReadLine
                                    // reads. Example: an axis-family parameter 105 with two values
                                    // 2 and 3 gives "N0105 L1 D2 L2 D3 ", with the index written
                                    // 1-based.
                                    sw.Write("N" + v[i].Number.ToString("D4"));
                                    for (int j = 0; j < v[i].values.Length; j++)
                                    {
                                        // The family picks the index letter; ReadLine treats all
                                        // six letters in the same way.
                                        switch (v[i].FamilyName)
                                        {
                                            case Direct.Parameters.Params.parFamily.tFamLeftHand:
                                                sw.Write(" A");
                                                break;
                                            case Direct.Parameters.Params.parFamily.tFamAxis:
                                                sw.Write(" L");
                                                break;
                                            case Direct.Parameters.Params.parFamily.tFamTSm:
                                                sw.Write(" P");
                                                break;
                                            case Direct.Parameters.Params.parFamily.tFamSpindle:
                                                sw.Write(" T");
                                                break;
                                            case Direct.Parameters.Params.parFamily.tFamSChan:
                                                sw.Write(" S");
                                                break;
                                            case Direct.Parameters.Params.parFamily.tFamHandRT:
                                                sw.Write(" H");
                                                break;
                                        }

                                        sw.Write((j + 1).ToString());
                                        if (v[i].DialogType == Direct.Parameters.Params.parType.tParamBinary)
                                        {
                                            sw.Write(" B");
                                        }
                                        else
                                        {
                                            sw.Write(" D");
                                        }
                                        // String values are wrapped in double quotes, which
                                        // ReadLine uses as the delimiter so that spaces inside the
                                        // value survive.
                                        if (v[i].DataType == TypeCode.String)
                                        {
                                            sw.Write("\"" + v[i].GetVal(j) + "\"");
                                        }
                                        else if (v[i].ResTable == null || v[i].DialogType == Direct.Parameters.Params.parType.tParamBinary)
                                        {
                                            sw.Write(v[i].GetVal(j));
                                        }
                                        else
                                        {
                                            // non writo direttamente il valore della combobox perchè
                                            // ho il problema della risoluzione
                                            //664	664.000 con il punto!!!!!!!!!!!!!!!!
                                            sw.Write(v[i].values[j].ToString());
                                        }
                                    }
                                }
                                catch
                                {
                                    // A failure on one parameter is shown and logged with its
                                    // number and name, and saving goes on with the next parameter.
                                    VELRETORMessageBox.Show(null, CalvoLio_Resource.Param_Save_Err + " N" + v[i].Number + " " + v[i].Name, "Error");
                                    CMessages.SetMsgFromCSharp((int)CMessages.msgType.Unrecoverable, (int)CMessages.msgClass.Parameters, 73, 0, 0, 0, 0, "N" + v[i].Number + " " + v[i].Name);
                                }
                                // The trailing space lets ReadLine find the end of the last token,
                                // and the newline is written even after a failed parameter, so the
                                // next one starts on its own line.
                                sw.Write(" ");
                                sw.WriteLine();
                            }
                        }
                    }
                }
                // The file-modified event is raised only after the writer has been closed, so a
                // listener sees the complete file.
                VELRETOREventClass.EventFileModifiedFire(filename, fileExisted);
                if (_MsEv != null)
                {
                    _MsEv("");
                }
                return true;
            }
            catch (Exception exc)
            {
                VELRETORMessageBox.Show(null, CalvoLio_Resource.Param_File_Err + exc.Message, "Error");
                CMessages.SetMsgFromCSharp((int)CMessages.msgType.Unrecoverable, (int)CMessages.msgClass.Parameters, 74, 0, 0, 0, 0, exc.Message);
                return false;
            }
        }

        /// <summary>
        /// save the parameters in .sys
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="newThread"></param>
        public void saveXML(string path1, bool newThread)
        {
            // Does nothing when CUser.CurrentPermis is true or the program runs in demo mode.
            if (CUser.CurrentPermis || Config.DemoMode == true)
            {
                return;
            }

            try
            {
                // While a save is in progress, threadReady is false, and any new request is
                // dropped without notice.
                if (threadReady)
                {
                    // path is the field that threadSave reads; it is set here, before the save
                    // starts.
                    path = path1;
                    timersReload();
                    threadReady = false;
                    // On a new thread the call returns at once, and SaveEvent is raised on that
                    // thread, so UI handlers must marshal to their own thread.
                    if (newThread)
                    {
                        saveThread = new Thread(threadSave);
                        saveThread.Priority = ThreadPriority.Normal;
                        saveThread.Name = "ParamSaveThread";
                        saveThread.Start();
                    }
                    else
                    {
                        // The inline path runs on the caller's thread under a wait cursor and
                        // returns only when every group has been saved.
                        Cursor.Current = Cursors.WaitCursor;
                        threadSave();
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            catch (Exception exc)
            {
                VELRETORMessageBox.Show(null, CalvoLio_Resource.Param_Save_Err + ":" + exc.Message);
                CMessages.SetMsgFromCSharp((int)CMessages.msgType.Unrecoverable, (int)CMessages.msgClass.Parameters, 73, 0, 0, 0, 0, exc.Message);
                // Reached when timersReload or the thread start throws; the ready flag is restored
                // so later saves are accepted, and listeners get false.
                threadReady = true;
                if (SaveEvent != null)
                {
                    SaveEvent(false);
                }
            }
        }

        /// <summary>
        /// Thread for Save the parameters
        /// </summary>
        private void threadSave()
        {
            // Saves each group to path in list order and reports progress as (i + 1) * 100 /
            // Count: with 40 groups, the first step reports 2 and the last 100. After the loop,
            // message 78 is posted and SaveEvent gets true.
            try
            {
                for (int i = 0; i < ParamGroup.Count; i++)
                {
                    ParamGroup[i].Save(path);

                    // added to update the loading status bar
                    VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, (i + 1) * 100 / ParamGroup.Count, CalvoLio_Resource.Param_Saving);
                }

                // at end send this signal
                VELRETOREventClass.EventWelcomeDataWriteFire((WelcomeProcIndex.Param), 100, CalvoLio_Resource.Param_Saving);

                CMessages.SetMsgFromCSharp((int)CMessages.msgType.Unrecoverable, (int)CMessages.msgClass.Parameters, 78, 0, 0, 0, 0, "");
                if (SaveEvent != null)
                {
                    SaveEvent(true);
                }
            }
            catch
            {
                // A group that fails stops the loop; groups saved before it keep their new files,
                // and listeners get false.
                if (SaveEvent != null)
                {
                    SaveEvent(false);
                }
            }
            finally
            {
                // Runs on every path, so the next saveXML request is accepted after success or
                // failure.
                threadReady = true;
            }
        }

        /// <summary>
        /// load counter and timer from param to ParamGroup
        /// </summary>
        private void timersReload()
        {
            // Reads the controller's current timer and counter values into the timers group before
            // its file is saved.
            string res = "";
            // Element 5 goes through SetVal, while the other elements below have their values
            // arrays assigned directly.
            res = timers[5].ReadParam(0);
            timers.SetVal(5, 0, res);

            // Element 0 has one value, read from index 0 only.
            res = timers[0].ReadParam(0);
            timers[0].values[0] = Convert.ToInt64(res);


            // Elements 1 to 4 hold one Int64 per channel. A non-numeric reply makes Convert throw;
            // saveXML catches this, and the save does not start.
            for (int i = 1; i < 5; i++)
            {
                for (int j = 0; j < Config.NumberOfChannels; j++)
                {
                    res = timers[i].ReadParam(j);
                    timers[i].values[j] = Convert.ToInt64(res);
                }
            }

            // Elements 6 to 8 hold one UInt32 per channel; a negative or too large reply also
            // throws through to saveXML.
            for (int i = 6; i < 9; i++)
            {
                for (int j = 0; j < Config.NumberOfChannels; j++)
                {
                    res = timers[i].ReadParam(j);
                    timers[i].values[j] = Convert.ToUInt32(res);
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
