/*
 * Collects DIN 76 thread options. AddControls registers five combo boxes whose NC words are the
 * enum member names. The query methods later compare the stored NC words with those names and turn
 * the selections into booleans or small integer codes. Changing the thread type combo raises
 * threadPlaceValue with true for an external thread, so listeners must subscribe before the user
 * edits the panel.
 */
using System;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.TurnContourPanelInputlisItem
{
    internal class Din76PanelInput:SubOpDataBase
    {
        /// <summary>
        /// Names used both as input keys and as option values stored as NC words: Type, Place, Dir,
        /// RunoutType and Length key the combos, and the rest are their option values.
        /// </summary>
        private enum EAddresses
        {
            Type,
            Int,
            Ext,
            Place,
            StartPoint,
            Corner,
            Dir,
            Left,
            Right,
            RunoutType,
            Runout,
            ThreadRunout,
            Undercut,
            Length,
            Standard,
            Short,
            Long
        }
        /// <summary>
        /// Subscribers receive true when the thread type word is Ext and false otherwise.
        /// </summary>
        public delegate void ThreadPlaceChanged(bool external);
        /// <summary>
        /// Backing delegate for threadPlaceValue; it is null while nobody is subscribed.
        /// </summary>
        private ThreadPlaceChanged _threadPlaceEvent;
        public override void AddControls(bool iEnabled)
        {
            // The thread type combo is the only one whose changes are observed; its handler
            // reports the new thread place to subscribers.
            InputDataComboBox thread = new InputDataComboBox(EAddresses.Type.ToString(), lorleToLang.Type, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.DIN76Ext, EAddresses.Ext.ToString(), true, "DIN76Ext", ""), new ComboListItemBase(lorleToLang.DIN76Int, EAddresses.Int.ToString(), true, "DIN76Int", "") });
            thread.InputChangeValue += new InputDataComboBox.InputChangeEvent(ThreadTypeCombo_SelectedItemChanged);
            AddInputControl(thread);
            AddInputControl(new InputDataComboBox(EAddresses.Place.ToString(), lorleToLang.DIN509Place, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.DIN509PlaceStart, EAddresses.StartPoint.ToString(), true, "DIN76StartPt", ""), new ComboListItemBase(lorleToLang.DIN509PlaceCorner, EAddresses.Corner.ToString(), true, "DIN76CornerPt", "") }));
            AddInputControl(new InputDataComboBox(EAddresses.Dir.ToString(), lorleToLang.DIN509Dir, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Left, EAddresses.Left.ToString(), true, "DIN76Left", ""), new ComboListItemBase(lorleToLang.Right, EAddresses.Right.ToString(), true, "DIN76Right", "") }));
            // Only Undercut is offered here, so among its own options this combo lets
            // SelectedRunoutType return only 3.
            AddInputControl(new InputDataComboBox(EAddresses.RunoutType.ToString(), lorleToLang.DIN76RunoutType, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.DIN76RTUndercut, EAddresses.Undercut.ToString(), true, "lorleTo_LOGO", "") }));
            AddInputControl(new InputDataComboBox(EAddresses.Length.ToString(), lorleToLang.DIN76Length, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.DIN76LStand, EAddresses.Standard.ToString(), true, "DIN76Standard", ""), new ComboListItemBase(lorleToLang.DIN76LShort, EAddresses.Short.ToString(), true, "DIN76Short", "") }));

        }
        private void ThreadTypeCombo_SelectedItemChanged(object sender, EventArgs e)
        {
            ThreadPlaceEventFire();
        }
        /// <summary>
        /// Skips the lookup when there are no subscribers; otherwise any NC word other than Ext,
        /// including Int, is reported as false.
        /// </summary>
        private void ThreadPlaceEventFire()
        {
            if (_threadPlaceEvent != null)
            {
                bool val = GetNCWord(EAddresses.Type.ToString()) == EAddresses.Ext.ToString();
                _threadPlaceEvent(val);
            }
        }
        /// <summary>
        /// The explicit accessors route subscriptions to the private delegate that
        /// ThreadPlaceEventFire invokes.
        /// </summary>
        public event ThreadPlaceChanged threadPlaceValue
        {
            add { _threadPlaceEvent += value; }
            remove { _threadPlaceEvent -= value; }
        }
        /// <summary>
        /// True only when the Place combo holds Corner; StartPoint or any other value gives false.
        /// </summary>
        public bool SelectedIsCorner()
        {
            return GetNCWord(EAddresses.Place.ToString()) == EAddresses.Corner.ToString();
        }
        public bool SelectedIsLeft()
        {
            return GetNCWord(EAddresses.Dir.ToString()) == EAddresses.Left.ToString();
        }
        /// <summary>
        /// Maps the RunoutType word to a code: Runout gives 1, ThreadRunout 2, Undercut 3 and
        /// anything else 0. For example, the Undercut option gives 3.
        /// </summary>
        public int SelectedRunoutType()
        {
            int result = 0;
            if (GetNCWord(EAddresses.RunoutType.ToString()) == EAddresses.Runout.ToString())
            {
                result = 1;
            }
            else if (GetNCWord(EAddresses.RunoutType.ToString()) == EAddresses.ThreadRunout.ToString())
            {
                result = 2;
            }
            else if (GetNCWord(EAddresses.RunoutType.ToString()) == EAddresses.Undercut.ToString())
            {
                result = 3;
            }
            return result;
        }
        /// <summary>
        /// Maps the Length word: Standard gives 1, Short 2, Long 3 and anything else 0. Choosing
        /// Short in the combo therefore yields 2.
        /// </summary>
        public int SelectedLengthType()
        {
            int result = 0;
            if (GetNCWord(EAddresses.Length.ToString()) == EAddresses.Standard.ToString())
            {
                result = 1;
            }
            else if (GetNCWord(EAddresses.Length.ToString()) == EAddresses.Short.ToString())
            {
                result = 2;
            }
            else if (GetNCWord(EAddresses.Length.ToString()) == EAddresses.Long.ToString())
            {
                result = 3;
            }
            return result;
        }

    }
}
