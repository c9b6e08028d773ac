namespace VelriMex {
    /// <summary>
    ///    Uma classe de recurso de tipo fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // por meio de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie seu projeto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class VelriMex_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VelriMex_Language() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VelriMex.VelriMex_Language", typeof(VelriMex_Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo fortemente tipado.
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
        
        internal static string bin_load_crc_error {
            get {
                return ResourceManager.GetString("bin_load_crc_error", resourceCulture);
            }
        }
        
        internal static string bin_load_dataerr {
            get {
                return ResourceManager.GetString("bin_load_dataerr", resourceCulture);
            }
        }
        
        internal static string bin_load_empty {
            get {
                return ResourceManager.GetString("bin_load_empty", resourceCulture);
            }
        }
        
        internal static string bin_load_error {
            get {
                return ResourceManager.GetString("bin_load_error", resourceCulture);
            }
        }
        
        internal static string bin_load_error01_not_nctdbase {
            get {
                return ResourceManager.GetString("bin_load_error01_not_nctdbase", resourceCulture);
            }
        }
        
        internal static string bin_load_error02_version {
            get {
                return ResourceManager.GetString("bin_load_error02_version", resourceCulture);
            }
        }
        
        internal static string bin_load_error03_toolnumbs {
            get {
                return ResourceManager.GetString("bin_load_error03_toolnumbs", resourceCulture);
            }
        }
        
        internal static string bin_load_error04_userdata {
            get {
                return ResourceManager.GetString("bin_load_error04_userdata", resourceCulture);
            }
        }
        
        internal static string bin_load_error05_pattern {
            get {
                return ResourceManager.GetString("bin_load_error05_pattern", resourceCulture);
            }
        }
        
        internal static string bin_load_interrupt {
            get {
                return ResourceManager.GetString("bin_load_interrupt", resourceCulture);
            }
        }
        
        internal static string bin_load_justtools {
            get {
                return ResourceManager.GetString("bin_load_justtools", resourceCulture);
            }
        }
        
        internal static string bin_load_pattrndata {
            get {
                return ResourceManager.GetString("bin_load_pattrndata", resourceCulture);
            }
        }
        
        internal static string bin_load_tooldata {
            get {
                return ResourceManager.GetString("bin_load_tooldata", resourceCulture);
            }
        }
        
        internal static string bin_load_tooldbase_corrupt {
            get {
                return ResourceManager.GetString("bin_load_tooldbase_corrupt", resourceCulture);
            }
        }
        
        internal static string bin_save_error {
            get {
                return ResourceManager.GetString("bin_save_error", resourceCulture);
            }
        }
        
        internal static string bin_saving {
            get {
                return ResourceManager.GetString("bin_saving", resourceCulture);
            }
        }
        
        internal static string cartridge_cartridge {
            get {
                return ResourceManager.GetString("cartridge_cartridge", resourceCulture);
            }
        }
        
        internal static string cartridge_ChangeTool {
            get {
                return ResourceManager.GetString("cartridge_ChangeTool", resourceCulture);
            }
        }
        
        internal static string cartridge_oversizetool_figure_no {
            get {
                return ResourceManager.GetString("cartridge_oversizetool_figure_no", resourceCulture);
            }
        }
        
        internal static string cartridge_pot {
            get {
                return ResourceManager.GetString("cartridge_pot", resourceCulture);
            }
        }
        
        internal static string cartridge_row {
            get {
                return ResourceManager.GetString("cartridge_row", resourceCulture);
            }
        }
        
        internal static string cartridge_spindle {
            get {
                return ResourceManager.GetString("cartridge_spindle", resourceCulture);
            }
        }
        
        internal static string cartridge_stadby {
            get {
                return ResourceManager.GetString("cartridge_stadby", resourceCulture);
            }
        }
        
        internal static string cartridge_tooltable_row {
            get {
                return ResourceManager.GetString("cartridge_tooltable_row", resourceCulture);
            }
        }
        
        internal static string cartridge_window_title {
            get {
                return ResourceManager.GetString("cartridge_window_title", resourceCulture);
            }
        }
        
        internal static string data_mem_err {
            get {
                return ResourceManager.GetString("data_mem_err", resourceCulture);
            }
        }
        
        internal static string data_mutex_err {
            get {
                return ResourceManager.GetString("data_mutex_err", resourceCulture);
            }
        }
        
        internal static string data_outofrange {
            get {
                return ResourceManager.GetString("data_outofrange", resourceCulture);
            }
        }
        
        internal static string data_sendingerror {
            get {
                return ResourceManager.GetString("data_sendingerror", resourceCulture);
            }
        }
        
        internal static string data_valid_TType_cantmod {
            get {
                return ResourceManager.GetString("data_valid_TType_cantmod", resourceCulture);
            }
        }
        
        internal static string data_writeprotect {
            get {
                return ResourceManager.GetString("data_writeprotect", resourceCulture);
            }
        }
        
        internal static string EditToolLife {
            get {
                return ResourceManager.GetString("EditToolLife", resourceCulture);
            }
        }
        
        internal static string file_csv_comma {
            get {
                return ResourceManager.GetString("file_csv_comma", resourceCulture);
            }
        }
        
        internal static string file_csv_semicolon {
            get {
                return ResourceManager.GetString("file_csv_semicolon", resourceCulture);
            }
        }
        
        internal static string manage_miEditSingle {
            get {
                return ResourceManager.GetString("manage_miEditSingle", resourceCulture);
            }
        }
        
        internal static string manage_miExport {
            get {
                return ResourceManager.GetString("manage_miExport", resourceCulture);
            }
        }
        
        internal static string manage_miImport {
            get {
                return ResourceManager.GetString("manage_miImport", resourceCulture);
            }
        }
        
        internal static string manage_miSave {
            get {
                return ResourceManager.GetString("manage_miSave", resourceCulture);
            }
        }
        
        internal static string manage_Text {
            get {
                return ResourceManager.GetString("manage_Text", resourceCulture);
            }
        }
        
        internal static string misetToolLifeText {
            get {
                return ResourceManager.GetString("misetToolLifeText", resourceCulture);
            }
        }
        
        internal static string pardiff_length {
            get {
                return ResourceManager.GetString("pardiff_length", resourceCulture);
            }
        }
        
        internal static string pattern_figure {
            get {
                return ResourceManager.GetString("pattern_figure", resourceCulture);
            }
        }
        
        internal static string pattern_left_direction {
            get {
                return ResourceManager.GetString("pattern_left_direction", resourceCulture);
            }
        }
        
        internal static string pattern_lower_direction {
            get {
                return ResourceManager.GetString("pattern_lower_direction", resourceCulture);
            }
        }
        
        internal static string pattern_right_direction {
            get {
                return ResourceManager.GetString("pattern_right_direction", resourceCulture);
            }
        }
        
        internal static string pattern_tool_figure_num {
            get {
                return ResourceManager.GetString("pattern_tool_figure_num", resourceCulture);
            }
        }
        
        internal static string pattern_upper_direction {
            get {
                return ResourceManager.GetString("pattern_upper_direction", resourceCulture);
            }
        }
        
        internal static string pattern_window_title {
            get {
                return ResourceManager.GetString("pattern_window_title", resourceCulture);
            }
        }
        
        internal static string simpletool_miAddTool {
            get {
                return ResourceManager.GetString("simpletool_miAddTool", resourceCulture);
            }
        }
        
        internal static string simpletool_miDeleteTool {
            get {
                return ResourceManager.GetString("simpletool_miDeleteTool", resourceCulture);
            }
        }
        
        internal static string simpletool_miMoveTool {
            get {
                return ResourceManager.GetString("simpletool_miMoveTool", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_deletecart {
            get {
                return ResourceManager.GetString("simpletool_msg_deletecart", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_deletecart2 {
            get {
                return ResourceManager.GetString("simpletool_msg_deletecart2", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_deletepot {
            get {
                return ResourceManager.GetString("simpletool_msg_deletepot", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_deletepot2 {
            get {
                return ResourceManager.GetString("simpletool_msg_deletepot2", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_deletequestion {
            get {
                return ResourceManager.GetString("simpletool_msg_deletequestion", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_deletequestion2 {
            get {
                return ResourceManager.GetString("simpletool_msg_deletequestion2", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_potfull_chooseanother {
            get {
                return ResourceManager.GetString("simpletool_msg_potfull_chooseanother", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_potselect {
            get {
                return ResourceManager.GetString("simpletool_msg_potselect", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_ToolTableFull1 {
            get {
                return ResourceManager.GetString("simpletool_msg_ToolTableFull1", resourceCulture);
            }
        }
        
        internal static string simpletool_msg_ToolTableFull2 {
            get {
                return ResourceManager.GetString("simpletool_msg_ToolTableFull2", resourceCulture);
            }
        }
        
        internal static string simpletool_PocketsTableTitle {
            get {
                return ResourceManager.GetString("simpletool_PocketsTableTitle", resourceCulture);
            }
        }
        
        internal static string simpletool_ToolsTableTitle {
            get {
                return ResourceManager.GetString("simpletool_ToolsTableTitle", resourceCulture);
            }
        }
        
        internal static string simpletool_tooltype {
            get {
                return ResourceManager.GetString("simpletool_tooltype", resourceCulture);
            }
        }
        
        internal static string simpletool_window_title {
            get {
                return ResourceManager.GetString("simpletool_window_title", resourceCulture);
            }
        }
        
        internal static string singleEdit_Col_Title {
            get {
                return ResourceManager.GetString("singleEdit_Col_Title", resourceCulture);
            }
        }
        
        internal static string singleEdit_D_GeomRadius {
            get {
                return ResourceManager.GetString("singleEdit_D_GeomRadius", resourceCulture);
            }
        }
        
        internal static string singleEdit_D_Q_value {
            get {
                return ResourceManager.GetString("singleEdit_D_Q_value", resourceCulture);
            }
        }
        
        internal static string singleEdit_D_WearRadius {
            get {
                return ResourceManager.GetString("singleEdit_D_WearRadius", resourceCulture);
            }
        }
        
        internal static string singleEdit_H_GeomLength {
            get {
                return ResourceManager.GetString("singleEdit_H_GeomLength", resourceCulture);
            }
        }
        
        internal static string singleEdit_H_WearLength {
            get {
                return ResourceManager.GetString("singleEdit_H_WearLength", resourceCulture);
            }
        }
        
        internal static string tool_D_index {
            get {
                return ResourceManager.GetString("tool_D_index", resourceCulture);
            }
        }
        
        internal static string tool_feedrate {
            get {
                return ResourceManager.GetString("tool_feedrate", resourceCulture);
            }
        }
        
        internal static string tool_G_index {
            get {
                return ResourceManager.GetString("tool_G_index", resourceCulture);
            }
        }
        
        internal static string tool_H_index {
            get {
                return ResourceManager.GetString("tool_H_index", resourceCulture);
            }
        }
        
        internal static string tool_info {
            get {
                return ResourceManager.GetString("tool_info", resourceCulture);
            }
        }
        
        internal static string tool_info_bit0 {
            get {
                return ResourceManager.GetString("tool_info_bit0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit0_valid_0 {
            get {
                return ResourceManager.GetString("tool_info_bit0_valid_0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit0_valid_1 {
            get {
                return ResourceManager.GetString("tool_info_bit0_valid_1", resourceCulture);
            }
        }
        
        internal static string tool_info_bit1 {
            get {
                return ResourceManager.GetString("tool_info_bit1", resourceCulture);
            }
        }
        
        internal static string tool_info_bit1_count_0 {
            get {
                return ResourceManager.GetString("tool_info_bit1_count_0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit1_count_1 {
            get {
                return ResourceManager.GetString("tool_info_bit1_count_1", resourceCulture);
            }
        }
        
        internal static string tool_info_bit2 {
            get {
                return ResourceManager.GetString("tool_info_bit2", resourceCulture);
            }
        }
        
        internal static string tool_info_bit2_width_0 {
            get {
                return ResourceManager.GetString("tool_info_bit2_width_0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit2_width_1 {
            get {
                return ResourceManager.GetString("tool_info_bit2_width_1", resourceCulture);
            }
        }
        
        internal static string tool_info_bit3 {
            get {
                return ResourceManager.GetString("tool_info_bit3", resourceCulture);
            }
        }
        
        internal static string tool_info_bit3_dataaccess_0 {
            get {
                return ResourceManager.GetString("tool_info_bit3_dataaccess_0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit3_dataaccess_1 {
            get {
                return ResourceManager.GetString("tool_info_bit3_dataaccess_1", resourceCulture);
            }
        }
        
        internal static string tool_info_bit4 {
            get {
                return ResourceManager.GetString("tool_info_bit4", resourceCulture);
            }
        }
        
        internal static string tool_info_bit4_search_0 {
            get {
                return ResourceManager.GetString("tool_info_bit4_search_0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit4_search_1 {
            get {
                return ResourceManager.GetString("tool_info_bit4_search_1", resourceCulture);
            }
        }
        
        internal static string tool_info_bit5 {
            get {
                return ResourceManager.GetString("tool_info_bit5", resourceCulture);
            }
        }
        
        internal static string tool_info_bit5_manual_0 {
            get {
                return ResourceManager.GetString("tool_info_bit5_manual_0", resourceCulture);
            }
        }
        
        internal static string tool_info_bit5_manual_1 {
            get {
                return ResourceManager.GetString("tool_info_bit5_manual_1", resourceCulture);
            }
        }
        
        internal static string tool_info_dialog_title {
            get {
                return ResourceManager.GetString("tool_info_dialog_title", resourceCulture);
            }
        }
        
        internal static string tool_inmagazine {
            get {
                return ResourceManager.GetString("tool_inmagazine", resourceCulture);
            }
        }
        
        internal static string tool_lifecount {
            get {
                return ResourceManager.GetString("tool_lifecount", resourceCulture);
            }
        }
        
        internal static string tool_lifemax {
            get {
                return ResourceManager.GetString("tool_lifemax", resourceCulture);
            }
        }
        
        internal static string tool_lifenotice {
            get {
                return ResourceManager.GetString("tool_lifenotice", resourceCulture);
            }
        }
        
        internal static string tool_lifesimple {
            get {
                return ResourceManager.GetString("tool_lifesimple", resourceCulture);
            }
        }
        
        internal static string tool_lifestatus {
            get {
                return ResourceManager.GetString("tool_lifestatus", resourceCulture);
            }
        }
        
        internal static string tool_lifestatus_breakage {
            get {
                return ResourceManager.GetString("tool_lifestatus_breakage", resourceCulture);
            }
        }
        
        internal static string tool_lifestatus_disabled {
            get {
                return ResourceManager.GetString("tool_lifestatus_disabled", resourceCulture);
            }
        }
        
        internal static string tool_lifestatus_expired {
            get {
                return ResourceManager.GetString("tool_lifestatus_expired", resourceCulture);
            }
        }
        
        internal static string tool_lifestatus_notused {
            get {
                return ResourceManager.GetString("tool_lifestatus_notused", resourceCulture);
            }
        }
        
        internal static string tool_lifestatus_remains {
            get {
                return ResourceManager.GetString("tool_lifestatus_remains", resourceCulture);
            }
        }
        
        internal static string tool_nickname {
            get {
                return ResourceManager.GetString("tool_nickname", resourceCulture);
            }
        }
        
        internal static string tool_Offset_index {
            get {
                return ResourceManager.GetString("tool_Offset_index", resourceCulture);
            }
        }
        
        internal static string tool_row_id {
            get {
                return ResourceManager.GetString("tool_row_id", resourceCulture);
            }
        }
        
        internal static string tool_spindlespeed {
            get {
                return ResourceManager.GetString("tool_spindlespeed", resourceCulture);
            }
        }
        
        internal static string tool_tooltype {
            get {
                return ResourceManager.GetString("tool_tooltype", resourceCulture);
            }
        }
        
        internal static string tool_userdata {
            get {
                return ResourceManager.GetString("tool_userdata", resourceCulture);
            }
        }
        
        internal static string tool_W_index {
            get {
                return ResourceManager.GetString("tool_W_index", resourceCulture);
            }
        }
        
        internal static string tool_window_title {
            get {
                return ResourceManager.GetString("tool_window_title", resourceCulture);
            }
        }
        
        internal static string toolimport_at {
            get {
                return ResourceManager.GetString("toolimport_at", resourceCulture);
            }
        }
        
        internal static string toolimport_backupfile {
            get {
                return ResourceManager.GetString("toolimport_backupfile", resourceCulture);
            }
        }
        
        internal static string toolimport_clearcartridgetable {
            get {
                return ResourceManager.GetString("toolimport_clearcartridgetable", resourceCulture);
            }
        }
        
        internal static string toolimport_clearpatterntable {
            get {
                return ResourceManager.GetString("toolimport_clearpatterntable", resourceCulture);
            }
        }
        
        internal static string toolimport_cleartooltable {
            get {
                return ResourceManager.GetString("toolimport_cleartooltable", resourceCulture);
            }
        }
        
        internal static string toolimport_column {
            get {
                return ResourceManager.GetString("toolimport_column", resourceCulture);
            }
        }
        
        internal static string toolimport_createbackup {
            get {
                return ResourceManager.GetString("toolimport_createbackup", resourceCulture);
            }
        }
        
        internal static string toolimport_error {
            get {
                return ResourceManager.GetString("toolimport_error", resourceCulture);
            }
        }
        
        internal static string toolimport_importpatterntable {
            get {
                return ResourceManager.GetString("toolimport_importpatterntable", resourceCulture);
            }
        }
        
        internal static string toolimport_importtooltable {
            get {
                return ResourceManager.GetString("toolimport_importtooltable", resourceCulture);
            }
        }
        
        internal static string toolimport_invalid {
            get {
                return ResourceManager.GetString("toolimport_invalid", resourceCulture);
            }
        }
        
        internal static string toolimport_loadbackup {
            get {
                return ResourceManager.GetString("toolimport_loadbackup", resourceCulture);
            }
        }
        
        internal static string toolimport_noerror {
            get {
                return ResourceManager.GetString("toolimport_noerror", resourceCulture);
            }
        }
        
        internal static string toolimport_notanumber {
            get {
                return ResourceManager.GetString("toolimport_notanumber", resourceCulture);
            }
        }
        
        internal static string toolimport_notfound {
            get {
                return ResourceManager.GetString("toolimport_notfound", resourceCulture);
            }
        }
        
        internal static string toolimport_numbofimportedpattern {
            get {
                return ResourceManager.GetString("toolimport_numbofimportedpattern", resourceCulture);
            }
        }
        
        internal static string toolimport_numbofimportedtools {
            get {
                return ResourceManager.GetString("toolimport_numbofimportedtools", resourceCulture);
            }
        }
        
        internal static string toolimport_numbofregisteredtools {
            get {
                return ResourceManager.GetString("toolimport_numbofregisteredtools", resourceCulture);
            }
        }
        
        internal static string toolimport_OK {
            get {
                return ResourceManager.GetString("toolimport_OK", resourceCulture);
            }
        }
        
        internal static string toolimport_outofrange {
            get {
                return ResourceManager.GetString("toolimport_outofrange", resourceCulture);
            }
        }
        
        internal static string toolimport_patternscannotload {
            get {
                return ResourceManager.GetString("toolimport_patternscannotload", resourceCulture);
            }
        }
        
        internal static string toolimport_ready {
            get {
                return ResourceManager.GetString("toolimport_ready", resourceCulture);
            }
        }
        
        internal static string toolimport_registeredtools {
            get {
                return ResourceManager.GetString("toolimport_registeredtools", resourceCulture);
            }
        }
        
        internal static string toolimport_registertools {
            get {
                return ResourceManager.GetString("toolimport_registertools", resourceCulture);
            }
        }
        
        internal static string toolimport_tooltableindex_greater {
            get {
                return ResourceManager.GetString("toolimport_tooltableindex_greater", resourceCulture);
            }
        }
        
        internal static string toolimport_toomuchpatterns {
            get {
                return ResourceManager.GetString("toolimport_toomuchpatterns", resourceCulture);
            }
        }
        
        internal static string toolselect_empty {
            get {
                return ResourceManager.GetString("toolselect_empty", resourceCulture);
            }
        }
        
        internal static string toolselect_window_title {
            get {
                return ResourceManager.GetString("toolselect_window_title", resourceCulture);
            }
        }
        
        internal static string totallife_piece {
            get {
                return ResourceManager.GetString("totallife_piece", resourceCulture);
            }
        }
        
        internal static string totallife_remain {
            get {
                return ResourceManager.GetString("totallife_remain", resourceCulture);
            }
        }
        
        internal static string totallife_total {
            get {
                return ResourceManager.GetString("totallife_total", resourceCulture);
            }
        }
        
        internal static string totallife_window_title {
            get {
                return ResourceManager.GetString("totallife_window_title", resourceCulture);
            }
        }
        
        internal static string value_out_of_range {
            get {
                return ResourceManager.GetString("value_out_of_range", resourceCulture);
            }
        }
        
        internal static string warning_export_error {
            get {
                return ResourceManager.GetString("warning_export_error", resourceCulture);
            }
        }
        
        internal static string warning_import_error {
            get {
                return ResourceManager.GetString("warning_import_error", resourceCulture);
            }
        }
        
        internal static string warning_just_edit_mode {
            get {
                return ResourceManager.GetString("warning_just_edit_mode", resourceCulture);
            }
        }
        
        internal static string welcome_load_cartridge {
            get {
                return ResourceManager.GetString("welcome_load_cartridge", resourceCulture);
            }
        }
        
        internal static string welcome_load_pattern {
            get {
                return ResourceManager.GetString("welcome_load_pattern", resourceCulture);
            }
        }
        
        internal static string welcome_load_tool {
            get {
                return ResourceManager.GetString("welcome_load_tool", resourceCulture);
            }
        }
        
        internal static string welcome_loaded {
            get {
                return ResourceManager.GetString("welcome_loaded", resourceCulture);
            }
        }
        
        internal static string welcome_save_cartridge {
            get {
                return ResourceManager.GetString("welcome_save_cartridge", resourceCulture);
            }
        }
        
        internal static string welcome_save_pattern {
            get {
                return ResourceManager.GetString("welcome_save_pattern", resourceCulture);
            }
        }
        
        internal static string welcome_save_tool {
            get {
                return ResourceManager.GetString("welcome_save_tool", resourceCulture);
            }
        }
        
        internal static string welcome_saved {
            get {
                return ResourceManager.GetString("welcome_saved", resourceCulture);
            }
        }
    }
}
