namespace SeldeDex {
    /// <summary>
    ///   Egy olyan szűrőtípus, amely erősen típusos erőforrásokat stb. keres.
    /// </summary>
    // Ezt az osztályt a ResGen vagy a Visual Studio hozta létre.
    // A program szerkezetének megváltoztatásához szerkessze az ResX fájlt, vagy újbóli ResGen futtatással,
    // ha a Visual Studio látja el funkcióval.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SeldeDex_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SeldeDex_Language() {
        }
        
        /// <summary>
        ///   Visszaadja a gyorsítótárba helyezett ResourceManager példányt, amelyet ez az osztály használ.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SeldeDex.SeldeDex_Language", typeof(SeldeDex_Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Az aktuális szál CurrentUICulture tulajdonságának felülbírálása ezen
        ///   erősen tipizált erőforrás-osztály használatával történő összes erőforrás-keresés esetében.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Kazetta.
        /// </summary>
        internal static string cartridge_cartridge {
            get {
                return ResourceManager.GetString("cartridge_cartridge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Smount side.
        /// </summary>
        internal static string cartridge_Mounting {
            get {
                return ResourceManager.GetString("cartridge_Mounting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pot.
        /// </summary>
        internal static string cartridge_pot {
            get {
                return ResourceManager.GetString("cartridge_pot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Row.
        /// </summary>
        internal static string cartridge_row {
            get {
                return ResourceManager.GetString("cartridge_row", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: ToolTable Row.
        /// </summary>
        internal static string cartridge_tooltable_row {
            get {
                return ResourceManager.GetString("cartridge_tooltable_row", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Working side.
        /// </summary>
        internal static string cartridge_Working {
            get {
                return ResourceManager.GetString("cartridge_Working", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: No memory exist with the prescribed addresses (VELRETOR device).
        /// </summary>
        internal static string data_mem_err {
            get {
                return ResourceManager.GetString("data_mem_err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Mutex (VELRETOR device) error.
        /// </summary>
        internal static string data_mutex_err {
            get {
                return ResourceManager.GetString("data_mutex_err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Out of range (VELRETOR device).
        /// </summary>
        internal static string data_outofrange {
            get {
                return ResourceManager.GetString("data_outofrange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Sending error.
        /// </summary>
        internal static string data_sendingerror {
            get {
                return ResourceManager.GetString("data_sendingerror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Denied to modify, ID is not valid.
        /// </summary>
        internal static string data_valid_ID_cantmod {
            get {
                return ResourceManager.GetString("data_valid_ID_cantmod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: The variable/memory is write protected (VELRETOR device)!.
        /// </summary>
        internal static string data_writeprotect {
            get {
                return ResourceManager.GetString("data_writeprotect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Comma.
        /// </summary>
        internal static string file_csv_comma {
            get {
                return ResourceManager.GetString("file_csv_comma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Semicolon.
        /// </summary>
        internal static string file_csv_semicolon {
            get {
                return ResourceManager.GetString("file_csv_semicolon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Edit single pallet.
        /// </summary>
        internal static string manage_miEditSingle {
            get {
                return ResourceManager.GetString("manage_miEditSingle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Export from DB to csv previously.
        /// </summary>
        internal static string manage_miExport {
            get {
                return ResourceManager.GetString("manage_miExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Import to DB from csv later.
        /// </summary>
        internal static string manage_miImport {
            get {
                return ResourceManager.GetString("manage_miImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Save changes.
        /// </summary>
        internal static string manage_miSave {
            get {
                return ResourceManager.GetString("manage_miSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pallet management.
        /// </summary>
        internal static string manage_Text {
            get {
                return ResourceManager.GetString("manage_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Execute program.
        /// </summary>
        internal static string pallet_ActProgram {
            get {
                return ResourceManager.GetString("pallet_ActProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Palletchange.
        /// </summary>
        internal static string pallet_ChangePallet {
            get {
                return ResourceManager.GetString("pallet_ChangePallet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Exec.time (s).
        /// </summary>
        internal static string pallet_col_ExecPrg {
            get {
                return ResourceManager.GetString("pallet_col_ExecPrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Priority.
        /// </summary>
        internal static string pallet_col_Priority {
            get {
                return ResourceManager.GetString("pallet_col_Priority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Current program index.
        /// </summary>
        internal static string pallet_CurrentProgIndex {
            get {
                return ResourceManager.GetString("pallet_CurrentProgIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Edit Pallet.
        /// </summary>
        internal static string pallet_EditData_Caption {
            get {
                return ResourceManager.GetString("pallet_EditData_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Programs of pallet.
        /// </summary>
        internal static string pallet_EditProgram_Caption {
            get {
                return ResourceManager.GetString("pallet_EditProgram_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: ID.
        /// </summary>
        internal static string pallet_ID {
            get {
                return ResourceManager.GetString("pallet_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Add new pallet.
        /// </summary>
        internal static string pallet_miAddPallet {
            get {
                return ResourceManager.GetString("pallet_miAddPallet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Delete pallet.
        /// </summary>
        internal static string pallet_miDeletePallet {
            get {
                return ResourceManager.GetString("pallet_miDeletePallet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Move pallet to the pot.
        /// </summary>
        internal static string pallet_miMovePallet {
            get {
                return ResourceManager.GetString("pallet_miMovePallet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: It delete all cartridge, which placed on the pallet too.
        /// </summary>
        internal static string pallet_msg_deletecart {
            get {
                return ResourceManager.GetString("pallet_msg_deletecart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: All cartridge will deleted from the table too.
        /// </summary>
        internal static string pallet_msg_deletecart2 {
            get {
                return ResourceManager.GetString("pallet_msg_deletecart2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: It delete all cartridges&apos; place on the pallet too.
        /// </summary>
        internal static string pallet_msg_deleteplace {
            get {
                return ResourceManager.GetString("pallet_msg_deleteplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: All of the cartridges&apos; palce on the Pallet will deleted too.
        /// </summary>
        internal static string pallet_msg_deleteplace2 {
            get {
                return ResourceManager.GetString("pallet_msg_deleteplace2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Do you really want to delete this pallet?.
        /// </summary>
        internal static string pallet_msg_deletequestion {
            get {
                return ResourceManager.GetString("pallet_msg_deletequestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Do you really want to delete your all cartridge definition?.
        /// </summary>
        internal static string pallet_msg_deletequestion2 {
            get {
                return ResourceManager.GetString("pallet_msg_deletequestion2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pallet table is full.
        /// </summary>
        internal static string pallet_msg_PalletTableFull1 {
            get {
                return ResourceManager.GetString("pallet_msg_PalletTableFull1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Please free some space for new pallet.
        /// </summary>
        internal static string pallet_msg_PalletTableFull2 {
            get {
                return ResourceManager.GetString("pallet_msg_PalletTableFull2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Please choose another pot.
        /// </summary>
        internal static string pallet_msg_potfull_chooseanother {
            get {
                return ResourceManager.GetString("pallet_msg_potfull_chooseanother", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Please select a pot.
        /// </summary>
        internal static string pallet_msg_potselect {
            get {
                return ResourceManager.GetString("pallet_msg_potselect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Name.
        /// </summary>
        internal static string pallet_name {
            get {
                return ResourceManager.GetString("pallet_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: VELRETOR: pallet table.
        /// </summary>
        internal static string pallet_PalletsTableTitle {
            get {
                return ResourceManager.GetString("pallet_PalletsTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Place.
        /// </summary>
        internal static string pallet_Place {
            get {
                return ResourceManager.GetString("pallet_Place", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: VELRETOR: pallet-place table.
        /// </summary>
        internal static string pallet_PlacesTableTitle {
            get {
                return ResourceManager.GetString("pallet_PlacesTableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Add new.
        /// </summary>
        internal static string pallet_prg_AddNew {
            get {
                return ResourceManager.GetString("pallet_prg_AddNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Del selected.
        /// </summary>
        internal static string pallet_prg_DeleteSelected {
            get {
                return ResourceManager.GetString("pallet_prg_DeleteSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Move down.
        /// </summary>
        internal static string pallet_prg_MoveDown {
            get {
                return ResourceManager.GetString("pallet_prg_MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Move up.
        /// </summary>
        internal static string pallet_prg_MoveUp {
            get {
                return ResourceManager.GetString("pallet_prg_MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Program name.
        /// </summary>
        internal static string pallet_prg_Name {
            get {
                return ResourceManager.GetString("pallet_prg_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Exec times.
        /// </summary>
        internal static string pallet_prg_NumbOfExecuted {
            get {
                return ResourceManager.GetString("pallet_prg_NumbOfExecuted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Priority.
        /// </summary>
        internal static string pallet_Priority {
            get {
                return ResourceManager.GetString("pallet_Priority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Row ID.
        /// </summary>
        internal static string pallet_row_id {
            get {
                return ResourceManager.GetString("pallet_row_id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: State.
        /// </summary>
        internal static string pallet_state {
            get {
                return ResourceManager.GetString("pallet_state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pot is empty.
        /// </summary>
        internal static string pallet_state_Empty {
            get {
                return ResourceManager.GetString("pallet_state_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pallet holder in pot.
        /// </summary>
        internal static string pallet_state_HolderOnly {
            get {
                return ResourceManager.GetString("pallet_state_HolderOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Machining finished in good state.
        /// </summary>
        internal static string pallet_state_MachEnd_Good {
            get {
                return ResourceManager.GetString("pallet_state_MachEnd_Good", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Rework requested after machining..
        /// </summary>
        internal static string pallet_state_MachEnd_ReworkReq {
            get {
                return ResourceManager.GetString("pallet_state_MachEnd_ReworkReq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Machined, finished with error!.
        /// </summary>
        internal static string pallet_state_MachEnd_Waste {
            get {
                return ResourceManager.GetString("pallet_state_MachEnd_Waste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Machining in progress....
        /// </summary>
        internal static string pallet_state_Machining {
            get {
                return ResourceManager.GetString("pallet_state_Machining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Not Defined.
        /// </summary>
        internal static string pallet_state_NotDefined {
            get {
                return ResourceManager.GetString("pallet_state_NotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Ready to machining.
        /// </summary>
        internal static string pallet_state_ReadyToMachining {
            get {
                return ResourceManager.GetString("pallet_state_ReadyToMachining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Waiting to preload to ready state:cartridge&apos;s checker process not started yet or not every part feedbacked..
        /// </summary>
        internal static string pallet_state_WaitingToReady {
            get {
                return ResourceManager.GetString("pallet_state_WaitingToReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: User data.
        /// </summary>
        internal static string pallet_userdata {
            get {
                return ResourceManager.GetString("pallet_userdata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: User data value.
        /// </summary>
        internal static string pallet_UserData_value {
            get {
                return ResourceManager.GetString("pallet_UserData_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: at.
        /// </summary>
        internal static string palletimport_at {
            get {
                return ResourceManager.GetString("palletimport_at", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Backup file saved: {0}.
        /// </summary>
        internal static string palletimport_backupfile {
            get {
                return ResourceManager.GetString("palletimport_backupfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Clear pallet table....
        /// </summary>
        internal static string palletimport_clearpallettable {
            get {
                return ResourceManager.GetString("palletimport_clearpallettable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Clear tool table....
        /// </summary>
        internal static string palletimport_cleartooltable {
            get {
                return ResourceManager.GetString("palletimport_cleartooltable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Column.
        /// </summary>
        internal static string palletimport_column {
            get {
                return ResourceManager.GetString("palletimport_column", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Create backup file.
        /// </summary>
        internal static string palletimport_createbackup {
            get {
                return ResourceManager.GetString("palletimport_createbackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pallet Import from table error. Automatically load backup...
        ///Reason: {0}.
        /// </summary>
        internal static string palletimport_error {
            get {
                return ResourceManager.GetString("palletimport_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Import pallet table data frmo SQL.
        /// </summary>
        internal static string palletimport_importpallettable {
            get {
                return ResourceManager.GetString("palletimport_importpallettable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: User table data is not valid. Automatically load backup...
        ///Backup load from file SaveCartridgeTableToDB.bin.
        /// </summary>
        internal static string palletimport_invalid {
            get {
                return ResourceManager.GetString("palletimport_invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Load backup file manually..
        /// </summary>
        internal static string palletimport_loadbackup {
            get {
                return ResourceManager.GetString("palletimport_loadbackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: No error. Reason: {0}.
        /// </summary>
        internal static string palletimport_noerror {
            get {
                return ResourceManager.GetString("palletimport_noerror", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Not a number.
        /// </summary>
        internal static string palletimport_notanumber {
            get {
                return ResourceManager.GetString("palletimport_notanumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Not found.
        /// </summary>
        internal static string palletimport_notfound {
            get {
                return ResourceManager.GetString("palletimport_notfound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Imported pallets (DB): {0}.
        /// </summary>
        internal static string palletimport_numbofimportedpallets {
            get {
                return ResourceManager.GetString("palletimport_numbofimportedpallets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: OK.
        /// </summary>
        internal static string palletimport_OK {
            get {
                return ResourceManager.GetString("palletimport_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Out of range.
        /// </summary>
        internal static string palletimport_outofrange {
            get {
                return ResourceManager.GetString("palletimport_outofrange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Ready....
        /// </summary>
        internal static string palletimport_ready {
            get {
                return ResourceManager.GetString("palletimport_ready", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Registered pallets: {0}.
        /// </summary>
        internal static string palletimport_registeredpallets {
            get {
                return ResourceManager.GetString("palletimport_registeredpallets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Register pallets....
        /// </summary>
        internal static string palletimport_registerpallets {
            get {
                return ResourceManager.GetString("palletimport_registerpallets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Tool table index {0} greater than pallet-place table index {1}. 
        ///Import cancelled.
        /// </summary>
        internal static string palletimport_tooltableindex_greater {
            get {
                return ResourceManager.GetString("palletimport_tooltableindex_greater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Pallet table.
        /// </summary>
        internal static string palletTable_window_title {
            get {
                return ResourceManager.GetString("palletTable_window_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Length.
        /// </summary>
        internal static string pardiff_length {
            get {
                return ResourceManager.GetString("pardiff_length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Cartridge type.
        /// </summary>
        internal static string simpletool_tooltype {
            get {
                return ResourceManager.GetString("simpletool_tooltype", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Value.
        /// </summary>
        internal static string singleEdit_Col_Title {
            get {
                return ResourceManager.GetString("singleEdit_Col_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Tool in magazine.
        /// </summary>
        internal static string tool_inmagazine {
            get {
                return ResourceManager.GetString("tool_inmagazine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Tool not selected!.
        /// </summary>
        internal static string toolselect_empty {
            get {
                return ResourceManager.GetString("toolselect_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Value out of range!.
        /// </summary>
        internal static string value_out_of_range {
            get {
                return ResourceManager.GetString("value_out_of_range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Export failed!.
        /// </summary>
        internal static string warning_export_error {
            get {
                return ResourceManager.GetString("warning_export_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Import failed!.
        /// </summary>
        internal static string warning_import_error {
            get {
                return ResourceManager.GetString("warning_import_error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Egy olyan lokalizált erőforrás-karakterlánc keresése, amelynek értéke: Do you really want to leave edit mode in active pallet?.
        /// </summary>
        internal static string warning_just_edit_mode {
            get {
                return ResourceManager.GetString("warning_just_edit_mode", resourceCulture);
            }
        }
    }
}
