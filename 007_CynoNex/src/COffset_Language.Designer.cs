namespace CynoNex {
    /// <summary>
    ///   En klass för sträng resurser m.m., osv.
    /// </summary>
    // Den här klassen genererades automatiskt av StronglyTypedResourceBuilder
    // klass via ett verktyg som t.ex. ResGen eller Visual Studio.
    // För att lägga till eller ta bort en medlem, redigera .ResX-filen och kör sedan ResGen
    // med /str-alternativet, eller skapa om ditt VS-projekt.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class COffset_Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal COffset_Language() {
        }
        
        /// <summary>
        ///   Returnerar den ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CynoNex.COffset_Language", typeof(COffset_Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter den aktuella trådens CurrentUICulture-egenskap för alla
        ///   resurs uppslagningar som använder den här starkt skrivna resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Absolut_position {
            get {
                return ResourceManager.GetString("Absolut_position", resourceCulture);
            }
        }
        
        public static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }
        
        public static string Car_position {
            get {
                return ResourceManager.GetString("Car_position", resourceCulture);
            }
        }
        
        public static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        public static string CommentFront {
            get {
                return ResourceManager.GetString("CommentFront", resourceCulture);
            }
        }
        
        public static string degree {
            get {
                return ResourceManager.GetString("degree", resourceCulture);
            }
        }
        
        public static string Del_origanal_value {
            get {
                return ResourceManager.GetString("Del_origanal_value", resourceCulture);
            }
        }
        
        public static string DelGroup {
            get {
                return ResourceManager.GetString("DelGroup", resourceCulture);
            }
        }
        
        public static string DellAllGroup {
            get {
                return ResourceManager.GetString("DellAllGroup", resourceCulture);
            }
        }
        
        public static string DelParamValue {
            get {
                return ResourceManager.GetString("DelParamValue", resourceCulture);
            }
        }
        
        public static string DelThisGroup {
            get {
                return ResourceManager.GetString("DelThisGroup", resourceCulture);
            }
        }
        
        public static string Dist_ToGo {
            get {
                return ResourceManager.GetString("Dist_ToGo", resourceCulture);
            }
        }
        
        public static string Dist_ToGo_NoFormat {
            get {
                return ResourceManager.GetString("Dist_ToGo_NoFormat", resourceCulture);
            }
        }
        
        public static string EditCuttingPart {
            get {
                return ResourceManager.GetString("EditCuttingPart", resourceCulture);
            }
        }
        
        public static string EditHolderPart {
            get {
                return ResourceManager.GetString("EditHolderPart", resourceCulture);
            }
        }
        
        public static string EditMainPart {
            get {
                return ResourceManager.GetString("EditMainPart", resourceCulture);
            }
        }
        
        public static string EditSet {
            get {
                return ResourceManager.GetString("EditSet", resourceCulture);
            }
        }
        
        public static string End_Pos {
            get {
                return ResourceManager.GetString("End_Pos", resourceCulture);
            }
        }
        
        public static string geometry {
            get {
                return ResourceManager.GetString("geometry", resourceCulture);
            }
        }
        
        public static string HolderArborAngle {
            get {
                return ResourceManager.GetString("HolderArborAngle", resourceCulture);
            }
        }
        
        public static string HolderArborLength {
            get {
                return ResourceManager.GetString("HolderArborLength", resourceCulture);
            }
        }
        
        public static string HolderArborOverLength {
            get {
                return ResourceManager.GetString("HolderArborOverLength", resourceCulture);
            }
        }
        
        public static string HolderArborOverWidth {
            get {
                return ResourceManager.GetString("HolderArborOverWidth", resourceCulture);
            }
        }
        
        public static string HolderArborShaftLength {
            get {
                return ResourceManager.GetString("HolderArborShaftLength", resourceCulture);
            }
        }
        
        public static string HolderArborWidth {
            get {
                return ResourceManager.GetString("HolderArborWidth", resourceCulture);
            }
        }
        
        public static string HolderChamferLength {
            get {
                return ResourceManager.GetString("HolderChamferLength", resourceCulture);
            }
        }
        
        public static string HolderChamferWidth {
            get {
                return ResourceManager.GetString("HolderChamferWidth", resourceCulture);
            }
        }
        
        public static string HolderHand {
            get {
                return ResourceManager.GetString("HolderHand", resourceCulture);
            }
        }
        
        public static string HolderHandLeft {
            get {
                return ResourceManager.GetString("HolderHandLeft", resourceCulture);
            }
        }
        
        public static string HolderHandRight {
            get {
                return ResourceManager.GetString("HolderHandRight", resourceCulture);
            }
        }
        
        public static string HolderHeight {
            get {
                return ResourceManager.GetString("HolderHeight", resourceCulture);
            }
        }
        
        public static string HolderShaftWidth {
            get {
                return ResourceManager.GetString("HolderShaftWidth", resourceCulture);
            }
        }
        
        public static string HolderType {
            get {
                return ResourceManager.GetString("HolderType", resourceCulture);
            }
        }
        
        public static string HolderTypeBore {
            get {
                return ResourceManager.GetString("HolderTypeBore", resourceCulture);
            }
        }
        
        public static string HolderTypeDef {
            get {
                return ResourceManager.GetString("HolderTypeDef", resourceCulture);
            }
        }
        
        public static string HolderTypeGen {
            get {
                return ResourceManager.GetString("HolderTypeGen", resourceCulture);
            }
        }
        
        public static string Invalid_Value {
            get {
                return ResourceManager.GetString("Invalid_Value", resourceCulture);
            }
        }
        
        public static string LatheCornerR {
            get {
                return ResourceManager.GetString("LatheCornerR", resourceCulture);
            }
        }
        
        public static string LatheDir {
            get {
                return ResourceManager.GetString("LatheDir", resourceCulture);
            }
        }
        
        public static string LatheHolder {
            get {
                return ResourceManager.GetString("LatheHolder", resourceCulture);
            }
        }
        
        public static string LatheInsert {
            get {
                return ResourceManager.GetString("LatheInsert", resourceCulture);
            }
        }
        
        public static string LatheNoseRadius {
            get {
                return ResourceManager.GetString("LatheNoseRadius", resourceCulture);
            }
        }
        
        public static string LatheRadius {
            get {
                return ResourceManager.GetString("LatheRadius", resourceCulture);
            }
        }
        
        public static string LatheStandard {
            get {
                return ResourceManager.GetString("LatheStandard", resourceCulture);
            }
        }
        
        public static string LatheTAngle {
            get {
                return ResourceManager.GetString("LatheTAngle", resourceCulture);
            }
        }
        
        public static string LatheTAngleBottom {
            get {
                return ResourceManager.GetString("LatheTAngleBottom", resourceCulture);
            }
        }
        
        public static string LatheTAngleEntering {
            get {
                return ResourceManager.GetString("LatheTAngleEntering", resourceCulture);
            }
        }
        
        public static string LatheTCutWidth {
            get {
                return ResourceManager.GetString("LatheTCutWidth", resourceCulture);
            }
        }
        
        public static string LatheTDia {
            get {
                return ResourceManager.GetString("LatheTDia", resourceCulture);
            }
        }
        
        public static string LatheTExtra {
            get {
                return ResourceManager.GetString("LatheTExtra", resourceCulture);
            }
        }
        
        public static string LatheTFullLength {
            get {
                return ResourceManager.GetString("LatheTFullLength", resourceCulture);
            }
        }
        
        public static string LatheTInsDia {
            get {
                return ResourceManager.GetString("LatheTInsDia", resourceCulture);
            }
        }
        
        public static string LatheTLength {
            get {
                return ResourceManager.GetString("LatheTLength", resourceCulture);
            }
        }
        
        public static string LatheTReach {
            get {
                return ResourceManager.GetString("LatheTReach", resourceCulture);
            }
        }
        
        public static string LatheTStartWidth {
            get {
                return ResourceManager.GetString("LatheTStartWidth", resourceCulture);
            }
        }
        
        public static string LatheTThink {
            get {
                return ResourceManager.GetString("LatheTThink", resourceCulture);
            }
        }
        
        public static string LatheTWidth {
            get {
                return ResourceManager.GetString("LatheTWidth", resourceCulture);
            }
        }
        
        public static string LatheType1 {
            get {
                return ResourceManager.GetString("LatheType1", resourceCulture);
            }
        }
        
        public static string LatheType2 {
            get {
                return ResourceManager.GetString("LatheType2", resourceCulture);
            }
        }
        
        public static string LatheType3 {
            get {
                return ResourceManager.GetString("LatheType3", resourceCulture);
            }
        }
        
        public static string LatheType4 {
            get {
                return ResourceManager.GetString("LatheType4", resourceCulture);
            }
        }
        
        public static string LatheTypeInner {
            get {
                return ResourceManager.GetString("LatheTypeInner", resourceCulture);
            }
        }
        
        public static string LatheTypeSub {
            get {
                return ResourceManager.GetString("LatheTypeSub", resourceCulture);
            }
        }
        
        public static string Mach_position {
            get {
                return ResourceManager.GetString("Mach_position", resourceCulture);
            }
        }
        
        public static string MillCornerR {
            get {
                return ResourceManager.GetString("MillCornerR", resourceCulture);
            }
        }
        
        public static string MillCutLength {
            get {
                return ResourceManager.GetString("MillCutLength", resourceCulture);
            }
        }
        
        public static string MillNrTeeth {
            get {
                return ResourceManager.GetString("MillNrTeeth", resourceCulture);
            }
        }
        
        public static string MillPitch {
            get {
                return ResourceManager.GetString("MillPitch", resourceCulture);
            }
        }
        
        public static string MillProperty {
            get {
                return ResourceManager.GetString("MillProperty", resourceCulture);
            }
        }
        
        public static string MillRadiusFillet {
            get {
                return ResourceManager.GetString("MillRadiusFillet", resourceCulture);
            }
        }
        
        public static string MillShank {
            get {
                return ResourceManager.GetString("MillShank", resourceCulture);
            }
        }
        
        public static string MillToolDir1 {
            get {
                return ResourceManager.GetString("MillToolDir1", resourceCulture);
            }
        }
        
        public static string MillToolDir2 {
            get {
                return ResourceManager.GetString("MillToolDir2", resourceCulture);
            }
        }
        
        public static string MillToolDir3 {
            get {
                return ResourceManager.GetString("MillToolDir3", resourceCulture);
            }
        }
        
        public static string MillToolDir4 {
            get {
                return ResourceManager.GetString("MillToolDir4", resourceCulture);
            }
        }
        
        public static string MillToolDir5 {
            get {
                return ResourceManager.GetString("MillToolDir5", resourceCulture);
            }
        }
        
        public static string MillType {
            get {
                return ResourceManager.GetString("MillType", resourceCulture);
            }
        }
        
        public static string MillType1 {
            get {
                return ResourceManager.GetString("MillType1", resourceCulture);
            }
        }
        
        public static string MillType10 {
            get {
                return ResourceManager.GetString("MillType10", resourceCulture);
            }
        }
        
        public static string MillType11 {
            get {
                return ResourceManager.GetString("MillType11", resourceCulture);
            }
        }
        
        public static string MillType2 {
            get {
                return ResourceManager.GetString("MillType2", resourceCulture);
            }
        }
        
        public static string MillType3 {
            get {
                return ResourceManager.GetString("MillType3", resourceCulture);
            }
        }
        
        public static string MillType4 {
            get {
                return ResourceManager.GetString("MillType4", resourceCulture);
            }
        }
        
        public static string MillType5 {
            get {
                return ResourceManager.GetString("MillType5", resourceCulture);
            }
        }
        
        public static string MillType6 {
            get {
                return ResourceManager.GetString("MillType6", resourceCulture);
            }
        }
        
        public static string MillType7 {
            get {
                return ResourceManager.GetString("MillType7", resourceCulture);
            }
        }
        
        public static string MillType8 {
            get {
                return ResourceManager.GetString("MillType8", resourceCulture);
            }
        }
        
        public static string MillType9 {
            get {
                return ResourceManager.GetString("MillType9", resourceCulture);
            }
        }
        
        public static string MillTypeNone {
            get {
                return ResourceManager.GetString("MillTypeNone", resourceCulture);
            }
        }
        
        public static string miwoffmix1_1 {
            get {
                return ResourceManager.GetString("miwoffmix1_1", resourceCulture);
            }
        }
        
        public static string miwoffmix1_2 {
            get {
                return ResourceManager.GetString("miwoffmix1_2", resourceCulture);
            }
        }
        
        public static string miwoffmix2_1 {
            get {
                return ResourceManager.GetString("miwoffmix2_1", resourceCulture);
            }
        }
        
        public static string miwoffmix2_2 {
            get {
                return ResourceManager.GetString("miwoffmix2_2", resourceCulture);
            }
        }
        
        public static string miwoffmix3_1 {
            get {
                return ResourceManager.GetString("miwoffmix3_1", resourceCulture);
            }
        }
        
        public static string miwoffmix3_2 {
            get {
                return ResourceManager.GetString("miwoffmix3_2", resourceCulture);
            }
        }
        
        public static string No_Comment {
            get {
                return ResourceManager.GetString("No_Comment", resourceCulture);
            }
        }
        
        public static string No_Equal {
            get {
                return ResourceManager.GetString("No_Equal", resourceCulture);
            }
        }
        
        public static string No_redo {
            get {
                return ResourceManager.GetString("No_redo", resourceCulture);
            }
        }
        
        public static string No_undo {
            get {
                return ResourceManager.GetString("No_undo", resourceCulture);
            }
        }
        
        public static string NoJog {
            get {
                return ResourceManager.GetString("NoJog", resourceCulture);
            }
        }
        
        public static string NoRef {
            get {
                return ResourceManager.GetString("NoRef", resourceCulture);
            }
        }
        
        public static string Norefaxisthisaxis {
            get {
                return ResourceManager.GetString("Norefaxisthisaxis", resourceCulture);
            }
        }
        
        public static string NotAction {
            get {
                return ResourceManager.GetString("NotAction", resourceCulture);
            }
        }
        
        public static string NotVisLine {
            get {
                return ResourceManager.GetString("NotVisLine", resourceCulture);
            }
        }
        
        public static string Novalidaxis {
            get {
                return ResourceManager.GetString("Novalidaxis", resourceCulture);
            }
        }
        
        public static string NoValidMessState {
            get {
                return ResourceManager.GetString("NoValidMessState", resourceCulture);
            }
        }
        
        public static string offset {
            get {
                return ResourceManager.GetString("offset", resourceCulture);
            }
        }
        
        public static string Offset_Ch {
            get {
                return ResourceManager.GetString("Offset_Ch", resourceCulture);
            }
        }
        
        public static string Offset_common {
            get {
                return ResourceManager.GetString("Offset_common", resourceCulture);
            }
        }
        
        public static string Offset_handwheel {
            get {
                return ResourceManager.GetString("Offset_handwheel", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffMill {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffMill", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffMill_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffMill_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffMill1 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffMill1", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffMill1_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffMill1_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffMill2 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffMill2", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffMill2_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffMill2_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnA {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnA", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnA_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnA_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnA1 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnA1", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnA1_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnA1_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnA2 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnA2", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnA2_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnA2_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnB {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnB", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnB_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnB_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnB1 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnB1", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnB1_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnB1_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnB2 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnB2", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToffTurnB2_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToffTurnB2_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToolProp {
            get {
                return ResourceManager.GetString("Offset_Loading_ToolProp", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToolProp_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToolProp_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToolProp1 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToolProp1", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToolProp1_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_ToolProp1_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToolProp2 {
            get {
                return ResourceManager.GetString("Offset_Loading_ToolProp2", resourceCulture);
            }
        }
        
        public static string Offset_Loading_ToolProp2_Lost {
            get {
                return ResourceManager.GetString("Offset_Loading_ToolProp2_Lost", resourceCulture);
            }
        }
        
        public static string Offset_Loading_Woff {
            get {
                return ResourceManager.GetString("Offset_Loading_Woff", resourceCulture);
            }
        }
        
        public static string Offset_Loading_Woff_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_Woff_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_Woff1 {
            get {
                return ResourceManager.GetString("Offset_Loading_Woff1", resourceCulture);
            }
        }
        
        public static string Offset_Loading_Woff1_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_Woff1_Error", resourceCulture);
            }
        }
        
        public static string Offset_Loading_Woff2 {
            get {
                return ResourceManager.GetString("Offset_Loading_Woff2", resourceCulture);
            }
        }
        
        public static string Offset_Loading_Woff2_Error {
            get {
                return ResourceManager.GetString("Offset_Loading_Woff2_Error", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToffMill {
            get {
                return ResourceManager.GetString("Offset_Saving_ToffMill", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToffMill_Error {
            get {
                return ResourceManager.GetString("Offset_Saving_ToffMill_Error", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToffTurnA {
            get {
                return ResourceManager.GetString("Offset_Saving_ToffTurnA", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToffTurnA_Error {
            get {
                return ResourceManager.GetString("Offset_Saving_ToffTurnA_Error", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToffTurnB {
            get {
                return ResourceManager.GetString("Offset_Saving_ToffTurnB", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToffTurnB_Error {
            get {
                return ResourceManager.GetString("Offset_Saving_ToffTurnB_Error", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToolProp {
            get {
                return ResourceManager.GetString("Offset_Saving_ToolProp", resourceCulture);
            }
        }
        
        public static string Offset_Saving_ToolProp_Error {
            get {
                return ResourceManager.GetString("Offset_Saving_ToolProp_Error", resourceCulture);
            }
        }
        
        public static string Offset_Saving_Woff {
            get {
                return ResourceManager.GetString("Offset_Saving_Woff", resourceCulture);
            }
        }
        
        public static string Offset_Saving_Woff_Error {
            get {
                return ResourceManager.GetString("Offset_Saving_Woff_Error", resourceCulture);
            }
        }
        
        public static string Phase {
            get {
                return ResourceManager.GetString("Phase", resourceCulture);
            }
        }
        
        public static string PhaseAngle {
            get {
                return ResourceManager.GetString("PhaseAngle", resourceCulture);
            }
        }
        
        public static string PhaseImp {
            get {
                return ResourceManager.GetString("PhaseImp", resourceCulture);
            }
        }
        
        public static string PhaseMaster {
            get {
                return ResourceManager.GetString("PhaseMaster", resourceCulture);
            }
        }
        
        public static string PhaseParam {
            get {
                return ResourceManager.GetString("PhaseParam", resourceCulture);
            }
        }
        
        public static string PhaseShift {
            get {
                return ResourceManager.GetString("PhaseShift", resourceCulture);
            }
        }
        
        public static string PhaseSlave {
            get {
                return ResourceManager.GetString("PhaseSlave", resourceCulture);
            }
        }
        
        public static string PhaseSpindle {
            get {
                return ResourceManager.GetString("PhaseSpindle", resourceCulture);
            }
        }
        
        public static string PhaseStatus {
            get {
                return ResourceManager.GetString("PhaseStatus", resourceCulture);
            }
        }
        
        public static string PhaseSyncErr {
            get {
                return ResourceManager.GetString("PhaseSyncErr", resourceCulture);
            }
        }
        
        public static string PhaseType1 {
            get {
                return ResourceManager.GetString("PhaseType1", resourceCulture);
            }
        }
        
        public static string PhaseType2 {
            get {
                return ResourceManager.GetString("PhaseType2", resourceCulture);
            }
        }
        
        public static string PhaseUnitImp {
            get {
                return ResourceManager.GetString("PhaseUnitImp", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Position_window {
            get {
                return ResourceManager.GetString("Position_window", resourceCulture);
            }
        }
        
        public static string PosProg {
            get {
                return ResourceManager.GetString("PosProg", resourceCulture);
            }
        }
        
        public static string PosRoot {
            get {
                return ResourceManager.GetString("PosRoot", resourceCulture);
            }
        }
        
        public static string Q_value {
            get {
                return ResourceManager.GetString("Q_value", resourceCulture);
            }
        }
        
        public static string ReadLessAxis {
            get {
                return ResourceManager.GetString("ReadLessAxis", resourceCulture);
            }
        }
        
        public static string ReadLessCell {
            get {
                return ResourceManager.GetString("ReadLessCell", resourceCulture);
            }
        }
        
        public static string ReadMixDataMill {
            get {
                return ResourceManager.GetString("ReadMixDataMill", resourceCulture);
            }
        }
        
        public static string ReadMoreAxis {
            get {
                return ResourceManager.GetString("ReadMoreAxis", resourceCulture);
            }
        }
        
        public static string ReadMoreCell {
            get {
                return ResourceManager.GetString("ReadMoreCell", resourceCulture);
            }
        }
        
        public static string ReadOnlyLathe {
            get {
                return ResourceManager.GetString("ReadOnlyLathe", resourceCulture);
            }
        }
        
        public static string ReallyChange {
            get {
                return ResourceManager.GetString("ReallyChange", resourceCulture);
            }
        }
        
        public static string ReallyCopy {
            get {
                return ResourceManager.GetString("ReallyCopy", resourceCulture);
            }
        }
        
        public static string ReallyRewrite {
            get {
                return ResourceManager.GetString("ReallyRewrite", resourceCulture);
            }
        }
        
        public static string ReallyUndo {
            get {
                return ResourceManager.GetString("ReallyUndo", resourceCulture);
            }
        }
        
        public static string Ref {
            get {
                return ResourceManager.GetString("Ref", resourceCulture);
            }
        }
        
        public static string Ref_axis {
            get {
                return ResourceManager.GetString("Ref_axis", resourceCulture);
            }
        }
        
        public static string Rel_position {
            get {
                return ResourceManager.GetString("Rel_position", resourceCulture);
            }
        }
        
        public static string Replace {
            get {
                return ResourceManager.GetString("Replace", resourceCulture);
            }
        }
        
        public static string RobotType1 {
            get {
                return ResourceManager.GetString("RobotType1", resourceCulture);
            }
        }
        
        public static string RobotType2 {
            get {
                return ResourceManager.GetString("RobotType2", resourceCulture);
            }
        }
        
        public static string RobotType3 {
            get {
                return ResourceManager.GetString("RobotType3", resourceCulture);
            }
        }
        
        public static string rotate {
            get {
                return ResourceManager.GetString("rotate", resourceCulture);
            }
        }
        
        public static string Saving_break {
            get {
                return ResourceManager.GetString("Saving_break", resourceCulture);
            }
        }
        
        public static string Saving_Continue {
            get {
                return ResourceManager.GetString("Saving_Continue", resourceCulture);
            }
        }
        
        public static string SC_Write_Protected {
            get {
                return ResourceManager.GetString("SC_Write_Protected", resourceCulture);
            }
        }
        
        public static string SetPosByRot {
            get {
                return ResourceManager.GetString("SetPosByRot", resourceCulture);
            }
        }
        
        public static string SetPosWithG5292 {
            get {
                return ResourceManager.GetString("SetPosWithG5292", resourceCulture);
            }
        }
        
        public static string SetPosWithoutRot {
            get {
                return ResourceManager.GetString("SetPosWithoutRot", resourceCulture);
            }
        }
        
        public static string SetWPmessage1 {
            get {
                return ResourceManager.GetString("SetWPmessage1", resourceCulture);
            }
        }
        
        public static string SetWPmessage2 {
            get {
                return ResourceManager.GetString("SetWPmessage2", resourceCulture);
            }
        }
        
        public static string ShowAllAxis {
            get {
                return ResourceManager.GetString("ShowAllAxis", resourceCulture);
            }
        }
        
        public static string Sure {
            get {
                return ResourceManager.GetString("Sure", resourceCulture);
            }
        }
        
        public static string Tool_offset_Mill_table {
            get {
                return ResourceManager.GetString("Tool_offset_Mill_table", resourceCulture);
            }
        }
        
        public static string Tool_offset_Robot_table {
            get {
                return ResourceManager.GetString("Tool_offset_Robot_table", resourceCulture);
            }
        }
        
        public static string Tool_offset_Turn_tableA {
            get {
                return ResourceManager.GetString("Tool_offset_Turn_tableA", resourceCulture);
            }
        }
        
        public static string Tool_offset_Turn_tableB {
            get {
                return ResourceManager.GetString("Tool_offset_Turn_tableB", resourceCulture);
            }
        }
        
        public static string Tool_properties_table {
            get {
                return ResourceManager.GetString("Tool_properties_table", resourceCulture);
            }
        }
        
        public static string TooLargeWear {
            get {
                return ResourceManager.GetString("TooLargeWear", resourceCulture);
            }
        }
        
        public static string TouchInvalid {
            get {
                return ResourceManager.GetString("TouchInvalid", resourceCulture);
            }
        }
        
        public static string TurnHolderNotUsed {
            get {
                return ResourceManager.GetString("TurnHolderNotUsed", resourceCulture);
            }
        }
        
        public static string Undo_Redo {
            get {
                return ResourceManager.GetString("Undo_Redo", resourceCulture);
            }
        }
        
        public static string Undo_ToffMillDelete {
            get {
                return ResourceManager.GetString("Undo_ToffMillDelete", resourceCulture);
            }
        }
        
        public static string Undo_ToffMillEdit {
            get {
                return ResourceManager.GetString("Undo_ToffMillEdit", resourceCulture);
            }
        }
        
        public static string Undo_ToffMillMeas {
            get {
                return ResourceManager.GetString("Undo_ToffMillMeas", resourceCulture);
            }
        }
        
        public static string Undo_ToffRobotDelete {
            get {
                return ResourceManager.GetString("Undo_ToffRobotDelete", resourceCulture);
            }
        }
        
        public static string Undo_ToffRobotEdit {
            get {
                return ResourceManager.GetString("Undo_ToffRobotEdit", resourceCulture);
            }
        }
        
        public static string Undo_ToffRobotMeas {
            get {
                return ResourceManager.GetString("Undo_ToffRobotMeas", resourceCulture);
            }
        }
        
        public static string Undo_ToffTurnIDelete {
            get {
                return ResourceManager.GetString("Undo_ToffTurnIDelete", resourceCulture);
            }
        }
        
        public static string Undo_ToffTurnIEdit {
            get {
                return ResourceManager.GetString("Undo_ToffTurnIEdit", resourceCulture);
            }
        }
        
        public static string Undo_ToffTurnIIDelete {
            get {
                return ResourceManager.GetString("Undo_ToffTurnIIDelete", resourceCulture);
            }
        }
        
        public static string Undo_ToffTurnIIEdit {
            get {
                return ResourceManager.GetString("Undo_ToffTurnIIEdit", resourceCulture);
            }
        }
        
        public static string Undo_ToffTurnIIMeas {
            get {
                return ResourceManager.GetString("Undo_ToffTurnIIMeas", resourceCulture);
            }
        }
        
        public static string Undo_ToffTurnIMeas {
            get {
                return ResourceManager.GetString("Undo_ToffTurnIMeas", resourceCulture);
            }
        }
        
        public static string Undo_Undo {
            get {
                return ResourceManager.GetString("Undo_Undo", resourceCulture);
            }
        }
        
        public static string Undo_WoffDelete {
            get {
                return ResourceManager.GetString("Undo_WoffDelete", resourceCulture);
            }
        }
        
        public static string Undo_WoffEdit {
            get {
                return ResourceManager.GetString("Undo_WoffEdit", resourceCulture);
            }
        }
        
        public static string Undo_WoffMeas {
            get {
                return ResourceManager.GetString("Undo_WoffMeas", resourceCulture);
            }
        }
        
        public static string UseCommonOrNot {
            get {
                return ResourceManager.GetString("UseCommonOrNot", resourceCulture);
            }
        }
        
        public static string wear {
            get {
                return ResourceManager.GetString("wear", resourceCulture);
            }
        }
        
        public static string WearCorr {
            get {
                return ResourceManager.GetString("WearCorr", resourceCulture);
            }
        }
        
        public static string WindowCommon {
            get {
                return ResourceManager.GetString("WindowCommon", resourceCulture);
            }
        }
        
        public static string WindowCommonBset {
            get {
                return ResourceManager.GetString("WindowCommonBset", resourceCulture);
            }
        }
        
        public static string WindowCommonBsetblt {
            get {
                return ResourceManager.GetString("WindowCommonBsetblt", resourceCulture);
            }
        }
        
        public static string WindowCommonBsetmlt {
            get {
                return ResourceManager.GetString("WindowCommonBsetmlt", resourceCulture);
            }
        }
        
        public static string WindowCommonBsetslt {
            get {
                return ResourceManager.GetString("WindowCommonBsetslt", resourceCulture);
            }
        }
        
        public static string WindowCommonClr {
            get {
                return ResourceManager.GetString("WindowCommonClr", resourceCulture);
            }
        }
        
        public static string WindowCommonClrgrp {
            get {
                return ResourceManager.GetString("WindowCommonClrgrp", resourceCulture);
            }
        }
        
        public static string WindowCommonCopygrp {
            get {
                return ResourceManager.GetString("WindowCommonCopygrp", resourceCulture);
            }
        }
        
        public static string WindowCommonCpy {
            get {
                return ResourceManager.GetString("WindowCommonCpy", resourceCulture);
            }
        }
        
        public static string WindowCommonEdit {
            get {
                return ResourceManager.GetString("WindowCommonEdit", resourceCulture);
            }
        }
        
        public static string WindowCommonExp {
            get {
                return ResourceManager.GetString("WindowCommonExp", resourceCulture);
            }
        }
        
        public static string WindowCommonImp {
            get {
                return ResourceManager.GetString("WindowCommonImp", resourceCulture);
            }
        }
        
        public static string WindowCommonModTData {
            get {
                return ResourceManager.GetString("WindowCommonModTData", resourceCulture);
            }
        }
        
        public static string WindowCommonModTData1 {
            get {
                return ResourceManager.GetString("WindowCommonModTData1", resourceCulture);
            }
        }
        
        public static string WindowCommonRedo {
            get {
                return ResourceManager.GetString("WindowCommonRedo", resourceCulture);
            }
        }
        
        public static string WindowCommonSave {
            get {
                return ResourceManager.GetString("WindowCommonSave", resourceCulture);
            }
        }
        
        public static string WindowCommonUndo {
            get {
                return ResourceManager.GetString("WindowCommonUndo", resourceCulture);
            }
        }
        
        public static string WindowCommonVisAll {
            get {
                return ResourceManager.GetString("WindowCommonVisAll", resourceCulture);
            }
        }
        
        public static string WindowCommonVisSet {
            get {
                return ResourceManager.GetString("WindowCommonVisSet", resourceCulture);
            }
        }
        
        public static string WindowPhase {
            get {
                return ResourceManager.GetString("WindowPhase", resourceCulture);
            }
        }
        
        public static string WindowPhaseA {
            get {
                return ResourceManager.GetString("WindowPhaseA", resourceCulture);
            }
        }
        
        public static string WindowPhaseCalc {
            get {
                return ResourceManager.GetString("WindowPhaseCalc", resourceCulture);
            }
        }
        
        public static string WindowPhaseCalSet {
            get {
                return ResourceManager.GetString("WindowPhaseCalSet", resourceCulture);
            }
        }
        
        public static string WindowPhaseCaption {
            get {
                return ResourceManager.GetString("WindowPhaseCaption", resourceCulture);
            }
        }
        
        public static string WindowPhaseLValue {
            get {
                return ResourceManager.GetString("WindowPhaseLValue", resourceCulture);
            }
        }
        
        public static string WindowPhaseLValue1 {
            get {
                return ResourceManager.GetString("WindowPhaseLValue1", resourceCulture);
            }
        }
        
        public static string WindowPhaseLValue2 {
            get {
                return ResourceManager.GetString("WindowPhaseLValue2", resourceCulture);
            }
        }
        
        public static string WindowPhaseLValue3 {
            get {
                return ResourceManager.GetString("WindowPhaseLValue3", resourceCulture);
            }
        }
        
        public static string WindowPhaseNType {
            get {
                return ResourceManager.GetString("WindowPhaseNType", resourceCulture);
            }
        }
        
        public static string WindowPhaseNUnit {
            get {
                return ResourceManager.GetString("WindowPhaseNUnit", resourceCulture);
            }
        }
        
        public static string WindowPhaseSetCalc {
            get {
                return ResourceManager.GetString("WindowPhaseSetCalc", resourceCulture);
            }
        }
        
        public static string WindowPhaseSetNullFirst {
            get {
                return ResourceManager.GetString("WindowPhaseSetNullFirst", resourceCulture);
            }
        }
        
        public static string WindowPhaseSetNullSecond {
            get {
                return ResourceManager.GetString("WindowPhaseSetNullSecond", resourceCulture);
            }
        }
        
        public static string WindowPhaseSetSet {
            get {
                return ResourceManager.GetString("WindowPhaseSetSet", resourceCulture);
            }
        }
        
        public static string WindowPos {
            get {
                return ResourceManager.GetString("WindowPos", resourceCulture);
            }
        }
        
        public static string WindowPoscar {
            get {
                return ResourceManager.GetString("WindowPoscar", resourceCulture);
            }
        }
        
        public static string WindowPosclearrelpos {
            get {
                return ResourceManager.GetString("WindowPosclearrelpos", resourceCulture);
            }
        }
        
        public static string WindowPosdis {
            get {
                return ResourceManager.GetString("WindowPosdis", resourceCulture);
            }
        }
        
        public static string WindowPosend {
            get {
                return ResourceManager.GetString("WindowPosend", resourceCulture);
            }
        }
        
        public static string WindowPosmach {
            get {
                return ResourceManager.GetString("WindowPosmach", resourceCulture);
            }
        }
        
        public static string WindowPosnew {
            get {
                return ResourceManager.GetString("WindowPosnew", resourceCulture);
            }
        }
        
        public static string WindowPosrel {
            get {
                return ResourceManager.GetString("WindowPosrel", resourceCulture);
            }
        }
        
        public static string WindowPosrelposnull {
            get {
                return ResourceManager.GetString("WindowPosrelposnull", resourceCulture);
            }
        }
        
        public static string WindowPosRot {
            get {
                return ResourceManager.GetString("WindowPosRot", resourceCulture);
            }
        }
        
        public static string WindowPosset {
            get {
                return ResourceManager.GetString("WindowPosset", resourceCulture);
            }
        }
        
        public static string WindowPosSubcurr {
            get {
                return ResourceManager.GetString("WindowPosSubcurr", resourceCulture);
            }
        }
        
        public static string WindowPosSubHValue {
            get {
                return ResourceManager.GetString("WindowPosSubHValue", resourceCulture);
            }
        }
        
        public static string WindowPosSubonoff {
            get {
                return ResourceManager.GetString("WindowPosSubonoff", resourceCulture);
            }
        }
        
        public static string WindowPosSubrest {
            get {
                return ResourceManager.GetString("WindowPosSubrest", resourceCulture);
            }
        }
        
        public static string WindowPosSubRotValue {
            get {
                return ResourceManager.GetString("WindowPosSubRotValue", resourceCulture);
            }
        }
        
        public static string WindowPosSubsetblt {
            get {
                return ResourceManager.GetString("WindowPosSubsetblt", resourceCulture);
            }
        }
        
        public static string WindowPosSubsetclt {
            get {
                return ResourceManager.GetString("WindowPosSubsetclt", resourceCulture);
            }
        }
        
        public static string WindowPosSubsetfont {
            get {
                return ResourceManager.GetString("WindowPosSubsetfont", resourceCulture);
            }
        }
        
        public static string WindowPosSubsetmlt {
            get {
                return ResourceManager.GetString("WindowPosSubsetmlt", resourceCulture);
            }
        }
        
        public static string WindowPosSubsetslt {
            get {
                return ResourceManager.GetString("WindowPosSubsetslt", resourceCulture);
            }
        }
        
        public static string WindowPosVisOnOff {
            get {
                return ResourceManager.GetString("WindowPosVisOnOff", resourceCulture);
            }
        }
        
        public static string WindowPosWrkpc {
            get {
                return ResourceManager.GetString("WindowPosWrkpc", resourceCulture);
            }
        }
        
        public static string WindowToolType {
            get {
                return ResourceManager.GetString("WindowToolType", resourceCulture);
            }
        }
        
        public static string WindowToolTypeCap {
            get {
                return ResourceManager.GetString("WindowToolTypeCap", resourceCulture);
            }
        }
        
        public static string WindowToolTypeDia {
            get {
                return ResourceManager.GetString("WindowToolTypeDia", resourceCulture);
            }
        }
        
        public static string WindowToolTypeLength {
            get {
                return ResourceManager.GetString("WindowToolTypeLength", resourceCulture);
            }
        }
        
        public static string WindowUndo {
            get {
                return ResourceManager.GetString("WindowUndo", resourceCulture);
            }
        }
        
        public static string WindowUndoChannel {
            get {
                return ResourceManager.GetString("WindowUndoChannel", resourceCulture);
            }
        }
        
        public static string WindowUndoMi2 {
            get {
                return ResourceManager.GetString("WindowUndoMi2", resourceCulture);
            }
        }
        
        public static string WindowUndoMi3 {
            get {
                return ResourceManager.GetString("WindowUndoMi3", resourceCulture);
            }
        }
        
        public static string WindowUndoMi4 {
            get {
                return ResourceManager.GetString("WindowUndoMi4", resourceCulture);
            }
        }
        
        public static string WindowUndoNewvalue {
            get {
                return ResourceManager.GetString("WindowUndoNewvalue", resourceCulture);
            }
        }
        
        public static string WindowUndoNumber {
            get {
                return ResourceManager.GetString("WindowUndoNumber", resourceCulture);
            }
        }
        
        public static string WindowUndoOffsetComment {
            get {
                return ResourceManager.GetString("WindowUndoOffsetComment", resourceCulture);
            }
        }
        
        public static string WindowUndoOffsetindex {
            get {
                return ResourceManager.GetString("WindowUndoOffsetindex", resourceCulture);
            }
        }
        
        public static string WindowUndoOldvalue {
            get {
                return ResourceManager.GetString("WindowUndoOldvalue", resourceCulture);
            }
        }
        
        public static string WindowUndoPrivate {
            get {
                return ResourceManager.GetString("WindowUndoPrivate", resourceCulture);
            }
        }
        
        public static string WindowWoff {
            get {
                return ResourceManager.GetString("WindowWoff", resourceCulture);
            }
        }
        
        public static string WindowWoffaLAbspos {
            get {
                return ResourceManager.GetString("WindowWoffaLAbspos", resourceCulture);
            }
        }
        
        public static string WindowWoffaLGeom {
            get {
                return ResourceManager.GetString("WindowWoffaLGeom", resourceCulture);
            }
        }
        
        public static string WindowWoffaLMachpos {
            get {
                return ResourceManager.GetString("WindowWoffaLMachpos", resourceCulture);
            }
        }
        
        public static string WindowWoffaLTooloffset {
            get {
                return ResourceManager.GetString("WindowWoffaLTooloffset", resourceCulture);
            }
        }
        
        public static string WindowWoffaLWear {
            get {
                return ResourceManager.GetString("WindowWoffaLWear", resourceCulture);
            }
        }
        
        public static string WindowWoffaLWorkoffset {
            get {
                return ResourceManager.GetString("WindowWoffaLWorkoffset", resourceCulture);
            }
        }
        
        public static string WindowWoffBkrd541 {
            get {
                return ResourceManager.GetString("WindowWoffBkrd541", resourceCulture);
            }
        }
        
        public static string WindowWoffBset {
            get {
                return ResourceManager.GetString("WindowWoffBset", resourceCulture);
            }
        }
        
        public static string WindowWoffBsetblt {
            get {
                return ResourceManager.GetString("WindowWoffBsetblt", resourceCulture);
            }
        }
        
        public static string WindowWoffBsetmlt {
            get {
                return ResourceManager.GetString("WindowWoffBsetmlt", resourceCulture);
            }
        }
        
        public static string WindowWoffBsetslt {
            get {
                return ResourceManager.GetString("WindowWoffBsetslt", resourceCulture);
            }
        }
        
        public static string WindowWoffCPhase {
            get {
                return ResourceManager.GetString("WindowWoffCPhase", resourceCulture);
            }
        }
        
        public static string WindowWoffCurrH {
            get {
                return ResourceManager.GetString("WindowWoffCurrH", resourceCulture);
            }
        }
        
        public static string WindowWoffDown {
            get {
                return ResourceManager.GetString("WindowWoffDown", resourceCulture);
            }
        }
        
        public static string WindowWoffMest {
            get {
                return ResourceManager.GetString("WindowWoffMest", resourceCulture);
            }
        }
        
        public static string WindowWoffMesw {
            get {
                return ResourceManager.GetString("WindowWoffMesw", resourceCulture);
            }
        }
        
        public static string WindowWoffNewd {
            get {
                return ResourceManager.GetString("WindowWoffNewd", resourceCulture);
            }
        }
        
        public static string WindowWoffOe {
            get {
                return ResourceManager.GetString("WindowWoffOe", resourceCulture);
            }
        }
        
        public static string WindowWoffOffs {
            get {
                return ResourceManager.GetString("WindowWoffOffs", resourceCulture);
            }
        }
        
        public static string WindowWoffRedo {
            get {
                return ResourceManager.GetString("WindowWoffRedo", resourceCulture);
            }
        }
        
        public static string WindowWoffTofftbl {
            get {
                return ResourceManager.GetString("WindowWoffTofftbl", resourceCulture);
            }
        }
        
        public static string WindowWoffTooltbl {
            get {
                return ResourceManager.GetString("WindowWoffTooltbl", resourceCulture);
            }
        }
        
        public static string WindowWoffTToff2 {
            get {
                return ResourceManager.GetString("WindowWoffTToff2", resourceCulture);
            }
        }
        
        public static string WindowWoffUndo {
            get {
                return ResourceManager.GetString("WindowWoffUndo", resourceCulture);
            }
        }
        
        public static string WindowWoffUndoredo {
            get {
                return ResourceManager.GetString("WindowWoffUndoredo", resourceCulture);
            }
        }
        
        public static string WindowWoffUp {
            get {
                return ResourceManager.GetString("WindowWoffUp", resourceCulture);
            }
        }
        
        public static string WindowWoffUpdown {
            get {
                return ResourceManager.GetString("WindowWoffUpdown", resourceCulture);
            }
        }
        
        public static string WindowWoffWTbl {
            get {
                return ResourceManager.GetString("WindowWoffWTbl", resourceCulture);
            }
        }
        
        public static string Work_offset {
            get {
                return ResourceManager.GetString("Work_offset", resourceCulture);
            }
        }
        
        public static string Work_offset_table {
            get {
                return ResourceManager.GetString("Work_offset_table", resourceCulture);
            }
        }
    }
}
