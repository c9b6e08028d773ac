/*
 * Keeps a per-channel copy of the active modal M- and G-code groups, compares each new snapshot
 * passed to the refresh methods against that copy, and raises a change event for each group that
 * differs. Init must run first. It allocates the arrays, sized by Config.NumberOfChannels, and
 * seeds every M-group with -1, so the first M refresh reports each group whose value is not -1.
 * RefreshGCoce also tracks side values of groups 0, 13 and 14. From group 14 it builds a readable
 * work-offset label and fetches the offset comment through GetWorkOffsetIndex. Events go through
 * AutoRefresh.MainControl when it is set and are called directly otherwise.
 */
using System;
using AlnoTo.Parameters;
using AlnoTo.Direct;

namespace AlnoTo.Channel
{
    /// <summary>Index of a G-code group in ModalInfo.Ggroup[channel, group]: the plane (G17/G18/G19) is group 2, the work offset (G54..G59, G54.1) 14.</summary>
    public enum GGroup { Plane = 2, WorkOffset = 14 }

    /// <summary>
    /// Zugriffsklasse für aktuelle Steuerungsanzeigen der Modalen Infos M- und G-Code
    /// </summary>
    public class ModalInfo
    {
        /// <summary>
        /// Zugriffsklasse für aktuell anstehende M-Codes
        /// Array [Channelindex, Gruppenindex]; Gruppenindex Max AlnoTo.Direct.Config.NumberOfGroupG
        /// </summary>
        public static int[,] Mgroup;

        /// <summary>
        /// Zugriffsklasse für aktuell anstehende G-Codes
        /// Array [Channelindex, Gruppenindex]; Gruppenindex Max AlnoTo.Direct.Config.NumberOfGroupG
        /// </summary>
        public static int[,] Ggroup;

        /// <summary>
        /// Zugriffsklasse für aktuell anstehenden Offsetindex für G54.1
        /// Array [Channelindex]; Gruppenindex Max
        /// </summary>
        public static int[] Ggroup14_P;

        /// <summary>
        /// Zugriffsklasse für aktuell anstehenden Tastschnittsatz/Eintauchsatz Endepunktssatz
        /// Array [Channelindex]; Gruppenindex Max
        /// </summary>
        public static int[] Ggroup13_P;

        /// <summary>
        /// Zugriffsklasse für aktuell anstehenden Tastschnittsatz/Eintauchsatz Endepunktssatz
        /// Array [Channelindex]; Gruppenindex Max
        /// </summary>
        public static int[] Ggroup13_S;

        /// <summary>
        /// Zugriffsklasse für aktuell anstehende Spitenzarlbeschränkung
        /// Array [Channelindex]; Gruppenindex Max
        /// </summary>
        public static int[] Ggroup0_G92S;

        /// <summary>
        /// Per-channel label of the active work offset, written by RefreshGCoce while it handles
        /// group 14: a stored group value of 154 with P 3 gives "G54.1 P3", 254 with P 3 gives
        /// "G54.2 P3", and 55 gives "G55". It stays null until Init runs.
        /// </summary>
        public static string[] WorkOffsetID { get; private set; } = null;
        /// <summary>
        /// Per-channel comment of the active work offset, filled by RefreshWorkOffsetName. A
        /// channel whose offset index is negative keeps its previous text.
        /// </summary>
        public static string[] WorkOffsetName { get; private set; } = null;

        /// <summary>
        /// Event Schnittstelle bei geändertem G-Code
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        /// <param name="Group">Gruppenindex</param>
        /// <param name="Value">Wert</param>
        /// <param name="e">Empty</param>
        public delegate void EventGCodeDelegate(int chIndex, int Group, int Value, EventArgs e);

        /// <summary>
        /// Event Schnittstelle bei geändertem M-Code
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        /// <param name="Group">Gruppenindex</param>
        /// <param name="Value">Wert</param>
        /// <param name="e">Empty</param>
        public delegate void EventMCodeDelegate(int chIndex, int Group, int Value, EventArgs e);

        #region Events

        /// <summary>
        /// Event / Delegate für "M-Code changed"
        /// </summary>
        public static event EventMCodeDelegate EventMCode
        {
            // The custom accessors store subscribers in _rMCode, which is the field EventMCodeFire
            // reads.
            add { _rMCode += value; }
            remove { _rMCode -= value; }
        }
        private static EventMCodeDelegate _rMCode;

        #region Event Raise

        /// <summary>
        /// internal EventHandler Fire Methode zum Kontol verzögerten ausführung und weiterleitung
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        /// <param name="Group">Gruppenindex</param>
        /// <param name="Value">Wert</param>
        private static void EventMCodeFire(int chIndex, int Group, int Value)
        {
            // A fresh EventArgs is passed only to fill the delegate's last parameter. It carries
            // no data.
            EventArgs e = new EventArgs();
            if (_rMCode != null)
            {
                // When a main control is registered, the call is routed through its Invoke.
                // Otherwise handlers run directly on the caller's thread.
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rMCode, chIndex, Group, Value, e);
                }
                else
                {
                    _rMCode(chIndex, Group, Value, e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Event / Delegate für "G-Code changed"
        /// </summary>
        public static event EventGCodeDelegate EventGCode
        {
            // Subscribers are kept in _rGCode, which EventGCodeFire reads.
            add { _rGCode += value; }
            remove { _rGCode -= value; }
        }
        private static EventGCodeDelegate _rGCode;

        #region Event Raise

        /// <summary>
        /// internal EventHandler Fire Methode zum Kontol verzögerten ausführung und weiterleitung
        /// </summary>
        /// <param name="chIndex">Kanalindex</param>
        /// <param name="Group">Gruppenindex</param>
        /// <param name="Value">Wert</param>
        private static void EventGCodeFire(int chIndex, int Group, int Value)
        {
            EventArgs e = new EventArgs();
            if (_rGCode != null)
            {
                // Same routing as EventMCodeFire: through AutoRefresh.MainControl when it is set,
                // otherwise a direct call.
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rGCode, chIndex, Group, Value, e);
                }
                else
                {
                    _rGCode(chIndex, Group, Value, e);
                }
            }
        }

        #endregion

        #endregion

        #region Init

        /// <summary>
        /// Interface initialisieren
        /// Methode nur für internen Gebrauch!
        /// </summary>
        public static void Init()
        {
            // Each array is created only while it is null, so calling Init again keeps the
            // existing arrays and their stored values.
            if (Mgroup == null)
            {
                // The second dimension is fixed at 16, matching the sixteen fields MGR1..MGR16
                // that RefreshMCoce compares.
                Mgroup = new int[Config.NumberOfChannels, 16];
            }
            if (Ggroup == null)
            {
                Ggroup = new int[Config.NumberOfChannels, Config.NumberOfGroupG];
            }
            if (Ggroup14_P == null)
            {
                Ggroup14_P = new int[Config.NumberOfChannels];
            }
            if (Ggroup13_P == null)
            {
                Ggroup13_P = new int[Config.NumberOfChannels];
            }
            if (Ggroup13_S == null)
            {
                Ggroup13_S = new int[Config.NumberOfChannels];
            }
            if (Ggroup0_G92S == null)
            {
                Ggroup0_G92S = new int[Config.NumberOfChannels];
            }
            // Every M-group is reset to -1 on each Init call, even when the array already existed.
            // As a result, the next refresh reports any group whose value is not -1 as changed.
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                for (int gcnt = 0; gcnt < Mgroup.GetLength(1); gcnt++)
                {
                    Mgroup[i, gcnt] = -1;
                }
            }

            // These label arrays are created only once, with one entry per channel, and are null
            // before Init.
            if (WorkOffsetID == null)
                WorkOffsetID = new string[Config.NumberOfChannels];
            if (WorkOffsetName == null)
                WorkOffsetName = new string[Config.NumberOfChannels];
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Aktuelle M-Code Werte im Kanal
        /// Methode nur für internen Gebrauch!
        /// </summary>
        /// <param name="iChIndex">Channelindex</param>
        /// <param name="dataMCode">Struct aller Mcodes</param>
        public static void RefreshMCoce(int iChIndex, Direct.Channel.State.tMCode dataMCode)
        {
            // Unused channels are skipped entirely, so their stored groups and events stay
            // untouched.
            if (Params.ArrayChannelsUsed[iChIndex])
            {
                // Field MGRn is kept at index n-1: MGR1 goes to group 0 and MGR16 to group 15. The
                // value is stored before the event fires, so handlers that read Mgroup already see
                // the new value.
                if (dataMCode.MGR1 != Mgroup[iChIndex, 0])
                {
                    Mgroup[iChIndex, 0] = dataMCode.MGR1;
                    EventMCodeFire(iChIndex, 0, dataMCode.MGR1);
                }

                if (dataMCode.MGR2 != Mgroup[iChIndex, 1])
                {
                    Mgroup[iChIndex, 1] = dataMCode.MGR2;
                    EventMCodeFire(iChIndex, 1, dataMCode.MGR2);
                }

                if (dataMCode.MGR3 != Mgroup[iChIndex, 2])
                {
                    Mgroup[iChIndex, 2] = dataMCode.MGR3;
                    EventMCodeFire(iChIndex, 2, dataMCode.MGR3);
                }

                if (dataMCode.MGR4 != Mgroup[iChIndex, 3])
                {
                    Mgroup[iChIndex, 3] = dataMCode.MGR4;
                    EventMCodeFire(iChIndex, 3, dataMCode.MGR4);
                }

                if (dataMCode.MGR5 != Mgroup[iChIndex, 4])
                {
                    Mgroup[iChIndex, 4] = dataMCode.MGR5;
                    EventMCodeFire(iChIndex, 4, dataMCode.MGR5);
                }

                if (dataMCode.MGR6 != Mgroup[iChIndex, 5])
                {
                    Mgroup[iChIndex, 5] = dataMCode.MGR6;
                    EventMCodeFire(iChIndex, 5, dataMCode.MGR6);
                }

                if (dataMCode.MGR7 != Mgroup[iChIndex, 6])
                {
                    Mgroup[iChIndex, 6] = dataMCode.MGR7;
                    EventMCodeFire(iChIndex, 6, dataMCode.MGR7);
                }

                if (dataMCode.MGR8 != Mgroup[iChIndex, 7])
                {
                    Mgroup[iChIndex, 7] = dataMCode.MGR8;
                    EventMCodeFire(iChIndex, 7, dataMCode.MGR8);
                }

                if (dataMCode.MGR9 != Mgroup[iChIndex, 8])
                {
                    Mgroup[iChIndex, 8] = dataMCode.MGR9;
                    EventMCodeFire(iChIndex, 8, dataMCode.MGR9);
                }

                if (dataMCode.MGR10 != Mgroup[iChIndex, 9])
                {
                    Mgroup[iChIndex, 9] = dataMCode.MGR10;
                    EventMCodeFire(iChIndex, 9, dataMCode.MGR10);
                }

                if (dataMCode.MGR11 != Mgroup[iChIndex, 10])
                {
                    Mgroup[iChIndex, 10] = dataMCode.MGR11;
                    EventMCodeFire(iChIndex, 10, dataMCode.MGR11);
                }

                if (dataMCode.MGR12 != Mgroup[iChIndex, 11])
                {
                    Mgroup[iChIndex, 11] = dataMCode.MGR12;
                    EventMCodeFire(iChIndex, 11, dataMCode.MGR12);
                }

                if (dataMCode.MGR13 != Mgroup[iChIndex, 12])
                {
                    Mgroup[iChIndex, 12] = dataMCode.MGR13;
                    EventMCodeFire(iChIndex, 12, dataMCode.MGR13);
                }

                if (dataMCode.MGR14 != Mgroup[iChIndex, 13])
                {
                    Mgroup[iChIndex, 13] = dataMCode.MGR14;
                    EventMCodeFire(iChIndex, 13, dataMCode.MGR14);
                }

                if (dataMCode.MGR15 != Mgroup[iChIndex, 14])
                {
                    Mgroup[iChIndex, 14] = dataMCode.MGR15;
                    EventMCodeFire(iChIndex, 14, dataMCode.MGR15);
                }

                if (dataMCode.MGR16 != Mgroup[iChIndex, 15])
                {
                    Mgroup[iChIndex, 15] = dataMCode.MGR16;
                    EventMCodeFire(iChIndex, 15, dataMCode.MGR16);
                }
            }
        }

        /// <summary>
        /// Aktuelle G-Code Werte im Kanal
        /// Methode nur für internen Gebrauch!
        /// </summary>
        /// <param name="iChIndex">Channelindex</param>
        /// <param name="gCodes">Struct aller Gcodes</param>
        public static void RefreshGCoce(int iChIndex, Direct.Channel.State.ChGCode gCodes)
        {
            // Init must have run, and gCodes.GGroup, when it is not null, needs at least
            // Config.NumberOfGroupG entries, because it is indexed by every group number.
            if (Params.ArrayChannelsUsed[iChIndex])
            {
                int stanVal;
                bool bChange = false;

                for (int iGrp = 0; iGrp < Config.NumberOfGroupG; iGrp++)
                {
                    // bChange is reset for each group, so a side-value change in one group can
                    // force an event only for that group.
                    bChange = false;
                    // Group 0 also carries G92_S. Every negative value is normalised to -1 before
                    // the comparison, so -5 followed by -7 counts as no change.
                    if (iGrp == 0)
                    {
                        stanVal = gCodes.G92_S;
                        if (stanVal < 0) stanVal = -1;
                        if (stanVal != Ggroup0_G92S[iChIndex])
                        {
                            Ggroup0_G92S[iChIndex] = stanVal;
                            bChange = true;
                        }
                    }
                    else if (iGrp == 13)
                    {
                        stanVal = gCodes.GGroup13_S;
                        if (stanVal < 0) stanVal = -1;
                        if (stanVal != Ggroup13_S[iChIndex])
                        {
                            Ggroup13_S[iChIndex] = stanVal;
                            bChange = true;
                        }

                        // P counts only in the range 0..Config.NumberOfAxes. Anything outside is
                        // stored as -1, so an out-of-range value does not trigger repeated events.
                        stanVal = gCodes.GGroup13_P;
                        if (stanVal < 0 || stanVal > Config.NumberOfAxes) stanVal = -1;
                        if (stanVal != Ggroup13_P[iChIndex])
                        {
                            Ggroup13_P[iChIndex] = stanVal;
                            bChange = true;
                        }
                    }
                    else if (iGrp == 14)
                    {
                        // Valid P ranges from 0 to Config.NumberOfSubWorkOffset. For example, with
                        // 10 sub-offsets, P 12 is stored as -1.
                        stanVal = gCodes.GGroup14_P;
                        if (stanVal < 0 || stanVal > Config.NumberOfSubWorkOffset) stanVal = -1;
                        if (stanVal != Ggroup14_P[iChIndex])
                        {
                            Ggroup14_P[iChIndex] = stanVal;
                            bChange = true;
                        }

                        // The group value is copied here, ahead of the common check below, so the
                        // label and the index lookup use the new value. The common check then sees
                        // no difference, but it still fires because bChange is set.
                        if (gCodes.GGroup != null && gCodes.GGroup[iGrp] != Ggroup[iChIndex, iGrp])
                        {
                            Ggroup[iChIndex, iGrp] = gCodes.GGroup[iGrp];
                            bChange = true;
                        }

                        string actWo = "";
                        // If gCodes.GGroup is null, this reads the value that was stored
                        // previously.
                        var actWoVal = Ggroup[iChIndex, 14];
                        if (actWoVal == 154)
                        {
                            actWo = "G54.1 P" + Ggroup14_P[iChIndex];
                        }
                        else if (actWoVal == 254)
                        {
                            actWo = "G54.2 P" + Ggroup14_P[iChIndex];
                        }
                        else
                        {
                            actWo = "G" + actWoVal;
                        }
                        WorkOffsetID[iChIndex] = actWo;
                        // This runs on every G refresh of a used channel, whether or not group 14
                        // changed. It refreshes the names of all used channels, not only iChIndex.
                        RefreshWorkOffsetName();
                    }

                    // A null GGroup suppresses the event even when a side value in groups 0, 13 or
                    // 14 changed. The new side values stay stored all the same.
                    if (gCodes.GGroup != null && (gCodes.GGroup[iGrp] != Ggroup[iChIndex, iGrp] || bChange))
                    {
                        Ggroup[iChIndex, iGrp] = gCodes.GGroup[iGrp];
                        EventGCodeFire(iChIndex, iGrp, gCodes.GGroup[iGrp]);
                    }
                }
            }
        }
        /// <summary>
        /// Before the comment lookup it needs Ggroup, Ggroup14_P and WorkOffsetName allocated for
        /// every channel, which Init does.
        /// </summary>
        private static void RefreshWorkOffsetName()
        {
            for (int ch = 0; ch < Config.NumberOfChannels; ch++)
            {
                if (Params.ArrayChannelsUsed[ch])
                {
                    var actIdx = GetWorkOffsetIndex(ch);
                    // A negative index, such as one from a stored group value below 54, skips the
                    // lookup and leaves the old name in place.
                    if (actIdx >= 0)
                    {
                        string actComment = "";
                        // The comment is read into actComment by reference. If the call leaves it
                        // unchanged, the name becomes an empty string.
                        Direct.Channel.WorkOffsets.Get_Comment(actIdx, ch, ref actComment);
                        WorkOffsetName[ch] = actComment;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the channel's group-14 state to an offset index. Values up to 59 that are not 154
        /// or 254 map directly (G54 gives 0, G59 gives 5). The extended forms use base 5 plus P,
        /// and form 254 adds Config.NumberOfSubWorkOffset on top. With 10 sub-offsets: G54.1 P3
        /// gives 8, G54.2 P3 gives 18, P -1 gives 15, and P 0 gives 0.
        /// </summary>
        public static int GetWorkOffsetIndex(int iChannelIndex)
        {
            int actVal; // Index in der VELRETOR gemäß Liste

            int actw14 = Ggroup[iChannelIndex, 14];
            int actd14 = Ggroup14_P[iChannelIndex];
            // 154 and 254 fall through to the extended calculation. Any other value above 59
            // reaches it as well and is treated like the 254 form.
            switch (actw14)
            {
                case 154:
                case 254:
                    break;
                default:
                    if (actw14 <= 59)
                    {
                        actVal = actw14 - 54;
                        return actVal;
                    }
                    break;
            }

            actVal = 5;
            // Only 154 stays in the first block that starts right after 5. Every other value that
            // reaches this point is shifted past the NumberOfSubWorkOffset entries.
            if (actw14 != 154)
                actVal += Config.NumberOfSubWorkOffset;
            if (actd14 != 0)
            {
                // Ggroup14_P holds -1 when P was out of range. That case is pinned to 5 +
                // NumberOfSubWorkOffset whatever the form, so 154 and 254 give the same index.
                if (actd14 == -1)
                    actVal = 5 + Config.NumberOfSubWorkOffset;
                else
                    actVal += actd14;
            }
            else actVal = 0;
            // P 0 has already forced the result to 0, the same index as G54.
            return actVal;
        }
        #endregion
    }
}
